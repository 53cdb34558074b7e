using UnityEngine;

/// <summary>
/// 根据长按镜头放大
/// </summary>
public class HoldClickCtrl : MonoBehaviour
{
    [SerializeField]
    FingerTouchControl _fingerTouch;

    Camera _camera;

    public float Speed = 5;

    // Start is called before the first frame update
    void Start()
    {
        _camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // While the finger's move length is positive, the camera zooms toward 5.3 minus that
        // length. For example, 1.3 gives a target size of 4. Otherwise it eases back to 5.3.
        if (_fingerTouch.curMoveLength > 0)
        {
            _camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, 5.3f - _fingerTouch.curMoveLength, Time.deltaTime * Speed);
        }
        else
        {
            _camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, 5.3f, Time.deltaTime * Speed);

        }
    }
}
