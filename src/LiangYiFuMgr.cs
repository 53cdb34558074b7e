/*
 * Counts "FINISH_ONE_ITEM" messages for the clothes-hanging level. At five, it tweens _moveObj
 * aside, and when that tween completes it enables the MoveItemClothes scripts under
 * _colorfulClothe. At ten, it sends "FINISH_LEVEL", and three seconds later sends the end
 * animation.
 */
using DG.Tweening;
using UnityEngine;

public class LiangYiFuMgr : MonoBehaviour
{
    [SerializeField] private GameObject _colorfulClothe;
    [SerializeField] private GameObject _moveObj;
    private MoveItemClothes[] _colorfulMove;
    private int _count;
    private bool _isMove;

    private void Awake()
    {
        _count = 0;
        MessageCenter.AddMsgListener("FINISH_ONE_ITEM", OnFinishOneItem);
        _colorfulMove = _colorfulClothe.GetComponentsInChildren<MoveItemClothes>();
        // The second set of clothes cannot be dragged until the move tween finishes.
        SetMoveItemState(false);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FINISH_ONE_ITEM", OnFinishOneItem);
    }

    void Start()
    {
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(-6.0f, 1.2f), 1.5f);
    }

    private void OnFinishOneItem(MessageEntity msgEntity)
    {        
        _count++;
        // _isMove makes the tween start only once, even though _count keeps rising past 5.
        if (_count >= 5 && !_isMove)
        {
            Debug.Log("绳子移动音效");
            //音频
            Singleton<AudioManager>.Instance.PlayEffect("移动");

            // This moves the world position to (-21.5, 0, 0) over 2 seconds. The onComplete
            // callback then enables the second set of clothes.
            _moveObj.transform.DOMove(new Vector3(-21.5f, 0, 0), 2).onComplete = OnMoveCompleted;
            _isMove = true;
        }
    
        // The tenth item ends the level. The end animation follows 3 seconds later through
        // WaitToDoSomething.
        if (_count >= 10)
        {
            MessageCenter.DispatchMessage("FINISH_LEVEL");
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(3, () =>
            {
                MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("晾洗衣服"));
            });
        }
    }

    private void OnMoveCompleted()
    {
        SetMoveItemState(true);
    }

    private void SetMoveItemState(bool state)
    {
        for (int i = 0; i < _colorfulMove.Length; i++)
        {
            _colorfulMove[i].enabled = state;
        }
    }
}
