/*
 * Shows the level-goal intro. ShowTips slides the character to local x 350 over 1 second, plays
 * Talk once, pops in the tips box and writes the goal. When Talk finishes the character loops
 * Idle. The start button hides the panel and sends Countdown true, so the timer runs only after
 * the player dismisses the tips.
 */
using UnityEngine;
using DragonBones;
using UnityEngine.UI;
using DG.Tweening;

public class UITipsCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject _goTips;
    [SerializeField]
    private Text _txtCurGoal;

    private Button _btnStart;
    private UnityArmatureComponent _bone;

    void Awake()
    {
        // Awake has run by the time UIBasketBallMgr activates this object and calls ShowTips, so
        // _bone is ready then.
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.AddDBEventListener(EventObject.COMPLETE, OnBoneFinish);

        _btnStart = GetComponentInChildren<Button>();
        _btnStart.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            MessageCenter.DispatchMessage("Countdown", new MessageEntity(null, true));
        });
    }

    void OnDestroy()
    {

    }

    void Start()
    {
    }
    
    /// <summary>
    /// 注释提示框滑动
    /// </summary>
    public void ShowTips(int curGoal)
    {
        //级别提示
        _bone.transform.DOLocalMoveX(350, 1).OnComplete(() =>
        {
            _bone.animation.Play("Talk", 1);
            _goTips.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
            _txtCurGoal.text = curGoal.ToString();
        });
    }

    /// <summary>
    /// 骨骼动画完成监听
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eo"></param>
    private void OnBoneFinish(string type, EventObject eo)
    {
        if (eo.animationState.name == "Talk")
        {
            _bone.animation.Play("Idle", -1);
        }
    }
}
