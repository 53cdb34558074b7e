/*
 * Handles a lid that reacts to the first click only. It plays a sound, clears tips, moves to
 * (-1.5, 3, 0) over one second and then sends "加洗衣液". On "倒完洗衣液" it returns to the position
 * recorded in Start.
 */
using DG.Tweening;
using UnityEngine;

public class MoveItemGaiZi : MonoBehaviour
{
    private Vector2 _originPos;
    private bool _isRun;
    private Tweener _tweener;

    void Start()
    {
        // This is stored as a Vector2, so the return tween goes to Z 0 whatever the starting Z
        // was.
        _originPos = transform.position;
        // The listener is added in Start, so a message sent before this object starts is not
        // received.
        MessageCenter.AddMsgListener("倒完洗衣液", OnXYYFinished);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("倒完洗衣液", OnXYYFinished);
    }

    private void OnXYYFinished(MessageEntity msgEntity)
    {
        Debug.Log("盖回盖子");
        _tweener = transform.DOMove(_originPos, 0.5f);
    }

    private void OnMouseDown()
    {
        if (!_isRun)
        {
            Debug.Log("打开洗衣液盖子音效");
            //音频
            Singleton<AudioManager>.Instance.PlayEffect("点击音效2");

            _tweener = transform.DOMove(new Vector3(-1.5f, 3, 0), 1);
            Singleton<TipsManager>.Instance.Clear();            
            _tweener.OnComplete(OnMoveCompleted);
            // _isRun is never cleared, so the lid opens only once.
            _isRun = true;
        }
    }

    private void OnMoveCompleted()
    {
        MessageCenter.DispatchMessage("加洗衣液");
    }
}
