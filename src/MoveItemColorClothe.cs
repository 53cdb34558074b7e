/*
 * Provides a draggable colored clothing item with two goals. The "CaiKuangCol" basket absorbs it
 * and sends "衣服分类" with "Color". The "XiYiJiCol" machine accepts only the object named "彩色衣服",
 * sends "洗衣服" and destroys it. Released anywhere else, it slides back to StartPos.
 */
using UnityEngine;
using DG.Tweening;

public class MoveItemColorClothe : MoveItemBase
{
    private void OnMouseDown()
    {
        Singleton<Finger_Tips>.Instance.CloseFinger();
    }

    protected override void OnMouseUp()
    {
        if (!IsTrue && IsCanMove)
        {
            transform.DOMove(StartPos, 0.5f).onComplete = OnMoveComplete;
            transform.DOScale(OriginScale, 0.5f);
            // The collider stays off during the 0.5 second return, so the item cannot trigger a
            // basket or machine on the way back. OnMoveComplete turns it on again.
            transform.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }

    private void OnMoveComplete()
    {
        transform.GetComponent<PolygonCollider2D>().enabled = true;
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("CaiKuangCol"))
        {
            // With IsCanMove false, OnMouseUp no longer sends the item back.
            IsCanMove = false;
            IsTrue = true;
            Debug.Log("衣服掉入框音效");
            //音频
            Singleton<AudioManager>.Instance.PlayEffect("叠衣服1");

            // The basket needs a child named "Pos" to serve as the drop point.
            transform.DOMove(collision.transform.Find("Pos").position, 1);
            // Scaling and fading take 1.5 seconds, longer than the 1 second move, so the item
            // keeps shrinking after it arrives.
            transform.DOScale(0, 1.5f);
            transform.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);
            MessageCenter.DispatchMessage("衣服分类", new MessageEntity("Color"));
        }
        // This is checked independently of the basket branch. Only the object with this exact name
        // is accepted by the machine.
        if (collision.CompareTag("XiYiJiCol") && gameObject.name == "彩色衣服")
        {
            Debug.Log("衣服放入洗衣机音效");
            //音频
            Singleton<AudioManager>.Instance.PlayEffect("叠衣服3");

            IsCanMove = false;
            transform.position = collision.transform.position;
            MessageCenter.DispatchMessage("洗衣服", new MessageEntity("Color"));
            // The 0.4 second delay leaves time for the sound and the snapped position before
            // removal.
            Destroy(gameObject, 0.4f);
        }
    }
}
