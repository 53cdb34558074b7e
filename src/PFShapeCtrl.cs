/*
 * Tracks one spawned shape. Start fills _pos with the children Point1 and Point2 and caches the
 * sprite child. While any trigger overlaps the shape, it is half transparent, shows its first
 * child, and tells PFMgr it is blocked. If it is still undropped after 10 seconds, it sends the
 * hand hint once. Drop turns it into a solid dynamic body and hides the hint if it was shown.
 */
using UnityEngine;

public class PFShapeCtrl : MonoBehaviour {
    private SpriteRenderer _sprite;
    private Color _color;
    private int _count;
    private float _time;
    private bool _isTips;
    private Transform[] _pos = new Transform[2];

    private void Start() {
        // i runs over 1 and 2, so _pos[0] gets Point1 and _pos[1] gets Point2.
        for (int i = 1; i < _pos.Length + 1; i++) {
            _pos[i - 1] = transform.Find("Point" + i);
        }
        _sprite = transform.Find("图片").GetComponent<SpriteRenderer>();
        _color = _sprite.color;
    }

    private void Update() {
        if (_isTips) { return; }
        _time += Time.deltaTime;
        if (_time >= 10) {
            _isTips = true;
            MessageCenter.DispatchMessage("PFOnTipsHand", new MessageEntity(null, true));
        }
    }

    public void Drop() {
        GetComponent<Collider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        if (!_isTips) { return; }
        MessageCenter.DispatchMessage("PFOnTipsHand", new MessageEntity(null, false));
    }

    public Transform[] GetPos() {
        return _pos;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        _count++;
        _color.a = 0.5f;
        _sprite.color = _color;
        _sprite.transform.GetChild(0).gameObject.SetActive(true);
        PFMgr.Instance.SetIsShape(true);
    }

    private void OnTriggerExit2D(Collider2D collision) {
        _count--;
        // Overlaps are counted, so the shape is cleared only when the last one has exited.
        if (_count <= 0) {
            _color.a = 1;
            _sprite.color = _color;
            _sprite.transform.GetChild(0).gameObject.SetActive(false);
            PFMgr.Instance.SetIsShape(false);
        }
    }
}
