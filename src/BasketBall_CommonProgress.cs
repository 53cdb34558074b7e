using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score bar of the basketball UI: a filled Image whose fillAmount is progress / MaxProgress
/// (0 to 1). UIBasketBallMgr sets MaxProgress to the level's goal and the progress to the score.
/// </summary>
public class BasketBall_CommonProgress : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it answers before any Start dispatches "SetUIData".
    /// </summary>
    public static BasketBall_CommonProgress Instance;

    public float MaxProgress = 1;

    [SerializeField] private Image _img;

    private void Awake()
    {
        Instance = this;
        _img.fillAmount = 0;
    }

    public void SetProgress(float progress)
    {
        _img.fillAmount = MaxProgress > 0 ? Mathf.Clamp01(progress / MaxProgress) : 0;
    }
}
