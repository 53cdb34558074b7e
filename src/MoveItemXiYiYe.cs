/*
 * Handles dragging the detergent bottle onto the washing machine. Pressing clears hints, and
 * dragging follows the pointer while IsCanMove is set. Entering a "XiYiYeCol" trigger locks the
 * bottle half a unit above that trigger and plays the pour animation once. When it completes, the
 * bottle tweens back to its start and "倒完洗衣液" is sent a second later, which the washing manager
 * answers by offering the start button.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

/// <summary>
/// 放洗衣液
/// </summary>
public class MoveItemXiYiYe : MoveItemBase
{
    UnityArmatureComponent _bone;

    private Vector2 _originPos;

    protected override void Start()
    {
        base.Start();
        // The start position is recorded before any drag so the return tween has a target.
        _originPos = transform.position;
        _bone = GetComponent<UnityArmatureComponent>();
    }

    void OnMouseDown()
    {
        Singleton<TipsManager>.Instance.Clear();
    }

    protected override void OnMouseDrag()
    {
        if (IsCanMove)
        {
            // Offest is added to the pointer's world position, and z is forced to 0 to keep the
            // bottle on the 2D plane.
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + Offest;
            this.transform.position = new Vector3(pos.x, pos.y, 0);
        }
    }

    protected override void OnMouseUp()
    {
        if (this.transform.childCount > 0)
        {
            // Closes the hint held as the first child, only when a child exists.
            Singleton<TipsManager>.Instance.Close(this.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// 碰撞洗衣机
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("XiYiYeCol"))
        {
            // The pour sound starts one second after the animation begins.
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(1,
            () =>
            {
                Debug.Log("倒洗衣液音效");
                Singleton<AudioManager>.Instance.PlayEffect("倒水调整前", false);
            });
            // Clearing IsCanMove stops further drag movement once the bottle sits on the machine.
            IsCanMove = false;
            transform.position = collision.transform.position + new Vector3(0, 0.5f, 0);
            //播放倒液体
            _bone.animation.Play("PourAll", 1);

            //DragonBones播放结束倒液体
            _bone.AddDBEventListener(EventObject.COMPLETE, OnAnimationFinish);

        }
    }

    void OnAnimationFinish(string type, EventObject eventObject)
    {
        // Play with count 1 runs "PourAll" once, so COMPLETE marks the end of that single pour.
        if (type == EventObject.COMPLETE)
        {
            Debug.Log("播放完了");
            Tweener = transform.DOMove(_originPos, 0.5f);

            //延时1秒通知倒完洗衣液
            Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(1,
                () =>
                {
                    MessageCenter.DispatchMessage("倒完洗衣液", null);
                });
        }
    }
}
