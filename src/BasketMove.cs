/*
 * Gives a freshly spawned basket an optional endless back-and-forth slide with DOTween, which
 * StopMove cancels.
 */
using UnityEngine;
using DG.Tweening;

public class BasketMove : MonoBehaviour
{
    private Vector2 _originPos;
    void Awake()
    {
    }

    void OnDestroy()
    {

    }

    void Start()
    {
        // MoveHorizontal/MoveVertical are called in the same frame as Instantiate, before Start,
        // so each move also reads the start point itself.
        _originPos = transform.position;
    }

    public void MoveHorizontal()
    {
        _originPos = transform.position;
        float dis = _originPos.x + Random.Range(-0.8f, -1.5f);
        if (Mathf.Abs(dis - _originPos.x) < 0.5f)
            return;
        // Slides 0.8 to 1.5 units left and back forever, each leg lasting 4 to 7 whole seconds.
        transform.DOMoveX(_originPos.x + Random.Range(-0.8f, -1.5f), Random.Range(4, 8)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    public void MoveVertical()
    {
        _originPos = transform.position;
        // Picks an end point up to 0.8 units up or down. If it is closer than 0.3, the basket
        // stays still.
        float dis = _originPos.y + Random.Range(-0.8f, 0.8f);
        if (Mathf.Abs(dis - _originPos.y) < 0.3f)
            return;
        //篮筐垂直移动
        transform.DOMoveY(dis, Random.Range(3, 6)).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    public void StopMove()
    {
        // Kills every tween on this transform, halting a running yoyo where it is.
        transform.DOKill();
    }
}
