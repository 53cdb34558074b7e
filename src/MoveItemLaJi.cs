/*
 * Provides a trash item dragged into the object tagged "LaJiTong". The bin scales to 1 while the
 * item is held and returns to its recorded scale on release. On reaching the bin, the item slides
 * to the bin's "Pos" child, shrinks and fades. It then sends "捡垃圾", which KeTingEnter counts up to
 * seven.
 */
using UnityEngine;
using DG.Tweening;

public class MoveItemLaJi : MoveItemBase
{
    private Transform _transLaJiTong;
    private Vector3 _LJTOriginScale;

    protected override void Start()
    {
        base.Start();
        // The tagged bin must exist when Start runs, and its scale at that moment is the one
        // restored on release.
        _transLaJiTong = GameObject.FindGameObjectWithTag("LaJiTong").transform;
        _LJTOriginScale = _transLaJiTong.localScale;
    }

    private void OnMouseDown()
    {
        // Each press removes this item's first child, if it has one.
        if (transform.childCount > 0) 
        {
            Destroy(transform.GetChild(0).gameObject);
        }
        _transLaJiTong.DOScale(1f, 0.5f);
    }

    protected override void OnMouseUp()
    {
        // An item that is not placed goes back to StartPos. Both tweens share the Tweener field,
        // which keeps the later one.
        if (!IsTrue && IsCanMove)
        {
            Tweener = transform.DOMove(StartPos, 0.5f);
            Tweener = transform.DOScale(OriginScale, 0.3f);
        }
        // The bin is restored on every release, placed or not.
        _transLaJiTong.DOScale(_LJTOriginScale, 0.5f);
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("LaJiTong"))
        {
            IsCanMove = false;
            IsTrue = true;
            // The sound is chosen by whether the object's name contains "纸屑".
            if (gameObject.name.Contains("纸屑"))
            {
                Debug.Log("播放纸屑音效");
                //音频
                Singleton<AudioManager>.Instance.PlayEffect("垃圾纸巾");
            }
            else
            {
                Debug.Log("播放水瓶音效");
                //音频
                Singleton<AudioManager>.Instance.PlayEffect("垃圾瓶子");
            }

            transform.DOMove(collision.transform.Find("Pos").position, 1);
            transform.DOScale(0, 1.5f);
            transform.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);
            // Each item sends one message, so seven items reach KeTingEnter's threshold.
            MessageCenter.DispatchMessage("捡垃圾");
        }
    }
}
