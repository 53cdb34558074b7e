/*
 * Watches a trigger for a Ball-tagged collider. Each entering ball hides _cleanShotGo, and the rim
 * sound plays only once for this object's life.
 */
using UnityEngine;

public class CheckCleanShot : MonoBehaviour
{
    [SerializeField]
    private GameObject _cleanShotGo;

    private bool _isPlayAE;

    void Awake()
    {

    }

    void OnDestroy()
    {

    }

    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Ball")
        {
            _cleanShotGo.SetActive(false);
            if (!_isPlayAE)
            {
                AudioManager.Instance.PlayEffect("打到篮筐");
                _isPlayAE = true;
            }
        }
    }
}
