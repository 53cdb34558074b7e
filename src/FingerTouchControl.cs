using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Asks the player for a list of gestures (MoveType steps) one after another. Each press can
/// complete at most one step: a swipe of at least _swipeDistance world units mostly in the step's
/// direction, a turn of _turnAngle degrees around this object (rotateRight = clockwise), or a press
/// held for _holdSeconds. After the last step it dispatches "NEXT_STEP" with _key once.
/// </summary>
public class FingerTouchControl : MonoBehaviour
{
    [SerializeField] private MoveType[] _steps;
    [SerializeField] private string _key;
    [SerializeField] private float _swipeDistance = 1f;
    [SerializeField] private float _turnAngle = 180f;
    [SerializeField] private float _holdSeconds = 1f;
    /// <summary>
    /// Cap of curMoveLength, so the camera zoom of HoldClickCtrl (5.3 minus it) stays positive.
    /// </summary>
    [SerializeField] private float _maxMoveLength = 3f;

    private int _stepIndex;
    private bool _isPressed;
    private bool _isPressUsed;
    private Vector2 _pressPos;
    private Vector2 _lastPos;
    private float _angle;
    private float _holdTime;

    /// <summary>
    /// How far the finger has moved from where it pressed (world units, capped); 0 when not pressed.
    /// </summary>
    public float curMoveLength { get; private set; }

    private void Update()
    {
        if (_stepIndex >= _steps.Length)
        {
            // Finished: no more gestures, and no zoom for HoldClickCtrl.
            curMoveLength = 0;
            return;
        }
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && !IsOverUI())
        {
            _isPressed = true;
            _isPressUsed = false;
            _pressPos = pos;
            _lastPos = pos;
            _angle = 0;
            _holdTime = 0;
        }
        if (_isPressed && Input.GetMouseButton(0))
        {
            Follow(pos);
        }
        if (Input.GetMouseButtonUp(0))
        {
            _isPressed = false;
            curMoveLength = 0;
        }
    }

    /// <summary>
    /// Updates the press's distance, turn and time and checks them against the current step.
    /// </summary>
    private void Follow(Vector2 pos)
    {
        curMoveLength = Mathf.Min((pos - _pressPos).magnitude, _maxMoveLength);
        _holdTime += Time.deltaTime;
        Vector2 centre = transform.position;
        Vector2 from = _lastPos - centre;
        Vector2 to = pos - centre;
        if (from.magnitude > 0.1f && to.magnitude > 0.1f)
        {
            // Signed angle from the last position to this one: positive counter-clockwise.
            float cross = from.x * to.y - from.y * to.x;
            _angle += Mathf.Atan2(cross, Vector2.Dot(from, to)) * Mathf.Rad2Deg;
        }
        _lastPos = pos;

        if (!_isPressUsed && IsDone(_steps[_stepIndex], pos - _pressPos))
        {
            _isPressUsed = true;
            _stepIndex++;
            if (_stepIndex >= _steps.Length)
            {
                MessageCenter.DispatchMessage("NEXT_STEP", new MessageEntity(_key));
            }
        }
    }

    private bool IsDone(MoveType step, Vector2 move)
    {
        bool isSwipe = move.magnitude >= _swipeDistance;
        bool isSideways = Mathf.Abs(move.x) > Mathf.Abs(move.y);
        switch (step)
        {
            case MoveType.left: return isSwipe && isSideways && move.x < 0;
            case MoveType.right: return isSwipe && isSideways && move.x > 0;
            case MoveType.up: return isSwipe && !isSideways && move.y > 0;
            case MoveType.down: return isSwipe && !isSideways && move.y < 0;
            case MoveType.rotateRight: return _angle <= -_turnAngle;
            case MoveType.rotateLeft: return _angle >= _turnAngle;
            case MoveType.holdClick: return _holdTime >= _holdSeconds;
            default: return false;
        }
    }

    private static bool IsOverUI()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }
}
