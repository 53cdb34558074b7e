/*
 * Provides a hanging drag item that pairs with "Point" triggers by one character. The point name's
 * sixth character must equal this object's seventh. Four overlapping matching points make ItemPos
 * the parent. Recover adds a random sound.
 */
using UnityEngine;
using DG.Tweening;

public class MoveItemClothes : MoveItemBase
{
    private void OnMouseDown()
    {
        Singleton<Finger_Tips>.Instance.CloseFinger();
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {          
        if (collision.CompareTag("Point") && collision.gameObject.name[5] == name[6])
        {
            PosCount++;
            IsTrue = true;
            // For example, the fourth matching overlap sets ItemParent, and a third alone does
            // not.
            if (PosCount >= 4)
            {
                ItemParent = ItemPos;
            }
        }
    }

    protected override void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Point") && collision.gameObject.name[5] == name[6])
        {
            PosCount--;
            IsTrue = false;
            // Leaving any one matching point clears IsTrue and ItemParent, even if other points
            // still overlap.
            ItemParent = null;
        }
    }

    protected override void Recover()
    {
        base.Recover();
        Debug.Log("挂衣服音效");
        //音频
        int rdmIndex = Random.Range(1, 4);
        Singleton<AudioManager>.Instance.PlayEffect("点击音效" + rdmIndex);
    }


}
