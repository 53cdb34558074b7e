using UnityEngine;
using DG.Tweening;

public class Finger_Tips : Singleton<Finger_Tips> {

    Vector2 _originPos;
    Tweener _tweener;
    bool _isRotate;
    Transform _childTrans;
    Vector2 _rotateCenter;
	// Use this for initialization
	void Start () {
        _originPos = transform.position;
        _childTrans = transform.Find("Finger");
    }
	
	// Update is called once per frame
	void Update () {

        // Each frame the hand orbits _rotateCenter 3 degrees clockwise while the child turns 3
        // degrees back, keeping the finger upright. The speed depends on frame rate.
        if (_isRotate)
        {
            transform.RotateAround(_rotateCenter, Vector3.forward, -3);
            _childTrans.Rotate(Vector3.forward, 3);
        }
    }

    public void ShowFinger(Vector2 endPos,float time,bool loop = true)
    {
        this.gameObject.SetActive(true);

        if (loop)
        {
            // -1 loops forever, jumping back to the start each cycle until CloseFinger kills the
            // tween.
            _tweener = transform.DOMove(endPos, time).SetLoops(-1);
        }
        else
        {
            _tweener = transform.DOMove(endPos, time);
        }
    }

    public void ShowFinger(Vector2 startPos,Vector2 endPos,float time, bool loop = true)
    {
        this.gameObject.SetActive(true);

        transform.position = startPos;

        if (loop)
        {
            _tweener = transform.DOMove(endPos, time).SetLoops(-1);
        }
        else
        {
            _tweener = transform.DOMove(endPos, time);
        }
    }

    public void ShowRotateFinger(Vector2 pos)
    {
        this.gameObject.SetActive(true);
        _rotateCenter = pos;

        // It starts one unit up and right of the pivot, an orbit radius of about 1.41 units.
        transform.position = pos + new Vector2(1, 1);
        _isRotate = true;
    }

    public void CloseFinger()
    {
        _tweener.Kill();
        this.gameObject.SetActive(false);
        _isRotate = false;
    }
}
