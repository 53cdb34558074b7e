using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base of every draggable item: it follows the pointer while IsCanMove, is marked placed while it
/// overlaps its ItemPos trigger, and on release either settles on ItemParent (Recover) or tweens
/// back to where it started. Needs a Collider2D (for the mouse messages) and a Rigidbody2D on the
/// item or on ItemPos (for the trigger messages).
/// </summary>
public class MoveItemBase : MonoBehaviour
{
    /// <summary>
    /// False stops dragging; Recover clears it once the item is placed.
    /// </summary>
    public bool IsCanMove = true;

    /// <summary>
    /// The place (a trigger collider's transform) this item belongs to.
    /// </summary>
    public Transform ItemPos;

    /// <summary>
    /// Added to the pointer's world position while dragging.
    /// </summary>
    public Vector3 Offest;

    /// <summary>
    /// True while the item is over its place.
    /// </summary>
    protected bool IsTrue;

    /// <summary>
    /// Where Recover settles the item; set together with IsTrue, null when not placed.
    /// </summary>
    protected Transform ItemParent;

    protected Vector3 StartPos;
    protected Vector3 OriginScale;
    protected Tweener Tweener;

    /// <summary>
    /// Number of matching markers overlapped (used by items that need several).
    /// </summary>
    protected int PosCount;

    protected virtual void Start()
    {
        StartPos = transform.position;
        OriginScale = transform.localScale;
    }

    /// <summary>
    /// Moves the item with the pointer, keeping its own depth.
    /// </summary>
    protected virtual void OnMouseDrag()
    {
        if (!IsCanMove)
        {
            return;
        }
        // A drag during the tween back takes the item over again.
        if (Tweener != null)
        {
            Tweener.Kill();
            Tweener = null;
        }
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + Offest;
        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
    }

    /// <summary>
    /// A placed item settles; any other goes back to its start.
    /// </summary>
    protected virtual void OnMouseUp()
    {
        if (!IsCanMove)
        {
            return;
        }
        if (IsTrue && ItemParent != null)
        {
            Recover();
        }
        else
        {
            Tweener = transform.DOMove(StartPos, 0.5f);
            transform.DOScale(OriginScale, 0.5f);
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (ItemPos != null && collision.transform == ItemPos)
        {
            IsTrue = true;
            ItemParent = ItemPos;
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (ItemPos != null && collision.transform == ItemPos)
        {
            IsTrue = false;
            ItemParent = null;
        }
    }

    /// <summary>
    /// Parents the item to ItemParent at its position (so it follows it, e.g. a moving clothes
    /// line), stops dragging and tells the level with the item as Value[0].
    /// </summary>
    protected virtual void Recover()
    {
        IsCanMove = false;
        transform.SetParent(ItemParent);
        transform.position = new Vector3(ItemParent.position.x, ItemParent.position.y, transform.position.z);
        MessageCenter.DispatchMessage("FINISH_ONE_ITEM", new MessageEntity(null, gameObject));
    }
}
