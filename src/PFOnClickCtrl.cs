/*
 * Spawns the level's shapes one at a time, in the order given by OnSetType. It lowers each one to
 * (0,2,0) and then lets the player drag it inside the box x -9..9, y 2..5 with mouse or touch.
 * Dropping a shape hands it to physics through PFShapeCtrl.Drop and spawns the next one. After the
 * last type it sends PFOnStopTime and, once _acidRainTime has passed, OnCreateAcidRain.
 * PFShapeCtrl's trigger overlaps set _isShape through PFMgr; while it is true, this object stays
 * slid to x 15 and a double tap does not drop.
 */
using UnityEngine;
using DG.Tweening;

public class PFOnClickCtrl : MonoBehaviour {
    public bool IsComputer;
    [SerializeField]
    private GameObject[] _shapePres;
    /// <summary>
    /// The shape currently held; a new one replaces it only after Drop, because input is off until
    /// its fall ends.
    /// </summary>
    private GameObject _shape;
    /// <summary>
    /// Position in _types of the next shape to spawn.
    /// </summary>
    private int _index;
    private bool _isOnClick;//是否可以操作
    private bool _isShape;
    [SerializeField]
    private SpriteRenderer[] _dottedLines;//显示落下位置的虚线
    /// <summary>
    /// The same array object PFShapeCtrl fills in its Start, so it is complete before input, and
    /// the raycasts, turn on a second later.
    /// </summary>
    private Transform[] _points;//两个检测点的位置
    private string[] _types;
    private float _acidRainTime;
    /// <summary>
    /// Grab offset between the pointer and the shape. Its initial zero value blocks dragging until
    /// a first press records one.
    /// </summary>
    private Vector2 _offset;

    private void Awake() {
        
    }

    private void Start () {
        
    }

    public void SetIsShape(bool isShape) {
        _isShape = isShape;
        if(_isShape) {
            // Slides this object to x 15 when the current shape starts overlapping something.
            transform.DOMoveX(15, 0.3f).SetEase(Ease.InOutBack);

        }
    }

    //设置关卡类型
    public void OnSetType(string[] type,float time) {
        _acidRainTime = time;
        _types = type;
        CreateShape();
    }

    //根据关卡类型创建物体
    private void CreateShape() {
        // Once every type has been spawned, this branch ends the level's placing phase instead of
        // spawning.
        if (_index >= _types.Length) {
            Debug.Log("准备下雨");
            MessageCenter.DispatchMessage("PFOnStopTime", null);
             Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(_acidRainTime, () => {
                MessageCenter.DispatchMessage("OnCreateAcidRain", null);
            }); 
            transform.DOMoveX(15, 0.3f).SetEase(Ease.InOutBack);
            return;
        }

        // Each type string picks a prefab index 0..4 in _shapePres, so that array's order must
        // match these cases.
        switch (_types[_index]) {
            case "三角形": _shape = Instantiate(_shapePres[0]); break;
            case "圆形": _shape = Instantiate(_shapePres[1]); break;
            case "木桶": _shape = Instantiate(_shapePres[2]); break;
            case "装鱼桶": _shape = Instantiate(_shapePres[3]); break;
            case "长方形": _shape = Instantiate(_shapePres[4]); break;
        }
        _points = _shape.GetComponent<PFShapeCtrl>().GetPos();
        //一次下跌
        _shape.transform.DOMove(new Vector3(0, 2, 0), 1.0f).onComplete = () => {
            _shape.GetComponent<PFPlayAudio>().SetNewTips();//设置新提示
            _isOnClick = true;
            _dottedLines[0].transform.parent.gameObject.SetActive(true);
            MessageCenter.DispatchMessage("PFOnStartTime", null);
        };
        // Advanced right after spawning, so the next CreateShape call, made from Drop, takes the
        // following type.
        _index++;
    }

    private void Update() {
        if (!_isOnClick) { return; }
        //虚线的显示
        TipsDottedLines();
        // Presses over UI elements are not turned into drags or drops.
        if (CheckClickUIObj.CheckIsClickUIObj()) {
            return;
        }

        if (IsComputer) {
            Computer();
        }
        else {
            Phone();
        }
    }

    private void Computer() {

        //获取按下去的位置和物体的位置的差值
        if (Input.GetMouseButtonDown(0)) {
            // Any press slides this object to x 15; on release it returns to x 0 only if the shape
            // is not overlapping something.
            transform.DOMoveX(15, 0.3f).SetEase(Ease.InOutBack);
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _offset = mousePos - (Vector2)_shape.transform.position;//位置差值
        }

        if (Input.GetMouseButton(0) && _offset != Vector2.zero) {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 pos = mousePos - _offset;
            // Clamp example: a pointer target of (12, 1) becomes (9, 2).
            if (pos.y < 2) {
                pos.y = 2;
            }
            if (pos.y > 5) {
                pos.y = 5;
            }
            if (pos.x < -9) {
                pos.x = -9;
            }
            if (pos.x > 9) {
                pos.x = 9;
            }
            //拖动移动物体
            _shape.transform.DOMove(pos, 0.1f);
        }

        if (Input.GetMouseButtonUp(0) && !_isShape) {
            transform.DOMoveX(0, 0.3f).SetEase(Ease.InOutBack);
        }
    }

    private void Phone() {
        if (Input.touchCount == 0) {
            return;
        }
        //获取按下去的位置和物体的位置的差值
        if (Input.GetTouch(0).phase == TouchPhase.Began) {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _offset = mousePos - (Vector2)_shape.transform.position;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Moved && _offset != Vector2.zero) {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 pos = mousePos - _offset;
            if (pos.y < 2) {
                pos.y = 2;
            }
            if (pos.y > 5) {
                pos.y = 5;
            }
            if (pos.x < -9) {
                pos.x = -9;
            }
            if (pos.x > 9) {
                pos.x = 9;
            }
            _shape.transform.position = pos;
        }
        // On a phone, a double tap drops the shape, but only while it does not overlap anything.
        if (Input.GetTouch(0).tapCount == 2) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                if (!_isShape) {
                    Drop();
                }
            }
        }
    }

    private void TipsDottedLines() {
        for (int i = 0; i < _dottedLines.Length; i++) {
            // Casts down along each point's local -up axis and puts the dashed line at that point.
            RaycastHit2D hit = Physics2D.Raycast(_points[i].position, -_points[i].up);
            _dottedLines[i].transform.position = _points[i].position;
            if (hit && hit.transform.name != "PFOnClickCtrl") {
                // The line is stretched to the hit distance, so a point at y 4 above a surface at
                // y -1 gets size (0.06, 5). A hit on the object named PFOnClickCtrl leaves the
                // size unchanged.
                _dottedLines[i].size = new Vector2(0.06f, hit.distance);
            }
        }
    }

    private void OnMouseDown() {
        // Only a shape that has finished its fall and can be handled is dropped.
        if (!_isOnClick) { return; }
        // Unlike the double tap, this path does not check _isShape.
        Drop();
    }

    private void Drop() {
        // The UI tip moves to the next type before the shape is released and the next one spawns.
        Singleton<AudioManager>.Instance.PlayEffect("点击", false);
        PFMgr.Instance.NextType();
        PFShapeCtrl shapeScr = _shape.GetComponent<PFShapeCtrl>();
        shapeScr.Drop();
        // Disabling the script stops its 10-second hint timer for this shape.
        shapeScr.enabled = false;//禁用性脚本
        _isOnClick = false;
        _dottedLines[0].transform.parent.gameObject.SetActive(false);
        // Spawns the next shape, or starts the acid-rain countdown when the list is used up.
        CreateShape();
    }
}
