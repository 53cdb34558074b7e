using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The basketball: waits in the player's hands (hidden, kinematic) until, while the clock runs,
/// the player presses anywhere off the UI ("PlayerAnim" Ready) and flicks; on release ("PlayerAnim" Shot) it flies
/// under gravity with the drag times _power. Through the hoop's goal (the trigger carrying
/// GoalAudioEffect), falling: "CleanShot" if it never touched the rim (the triggers carrying
/// CheckCleanShot, which turn the clean-shot marker off), else "Score". Through a trigger tagged
/// "Letter": "GetLetter" keyed with the letter's name, and the letter goes. Below the screen, or
/// after _maxFlightTime: "NextBall" once, and the ball goes.
/// </summary>
public class BallCtrl : MonoBehaviour
{
    [SerializeField] private float _power = 3f;
    [SerializeField] private float _maxSpeed = 15f;
    [SerializeField] private float _gravityScale = 1f;
    /// <summary>
    /// A shorter flick (world units) is no shot: the player goes back to Idle.
    /// </summary>
    [SerializeField] private float _minDrag = 0.3f;
    [SerializeField] private float _maxFlightTime = 5f;

    /// <summary>
    /// Clean shots in a row before this one; grade of a clean shot = min(this, 2), so the bonus
    /// time grows 2, 4, 8 s. A plain score or a miss resets it.
    /// </summary>
    private static int _cleanStreak;

    /// <summary>
    /// Shared by the balls of a level: false from "SetUIData" (level start, guide talking) until
    /// "Countdown" true (start button), and again after "Countdown" false.
    /// </summary>
    private static bool _isClockRunning;

    private Rigidbody2D _body;
    private Vector2 _pressPos;
    private bool _isReady;
    private bool _isShot;
    private bool _isScored;
    private bool _isRimTouched;
    private bool _isGone;
    private bool _isLevelOver;
    private float _flightTime;

    private void Awake()
    {
        MessageCenter.AddMsgListener("FinishCurLevel", OnFinishCurLevel);
        MessageCenter.AddMsgListener("Countdown", OnCountdown);
        MessageCenter.AddMsgListener("SetUIData", OnSetUIData);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FinishCurLevel", OnFinishCurLevel);
        MessageCenter.RemoveMsgListener("Countdown", OnCountdown);
        MessageCenter.RemoveMsgListener("SetUIData", OnSetUIData);
    }

    private void Start()
    {
        _body = GetComponent<Rigidbody2D>();
        _body.bodyType = RigidbodyType2D.Kinematic;
        _body.velocity = Vector2.zero;
    }

    /// <summary>
    /// The level is over: this ball may no longer be shot.
    /// </summary>
    private void OnFinishCurLevel(MessageEntity msgEntity)
    {
        _isLevelOver = true;
    }

    private void OnCountdown(MessageEntity msgEntity)
    {
        _isClockRunning = (bool)msgEntity.Value[0];
    }

    private void OnSetUIData(MessageEntity msgEntity)
    {
        _isClockRunning = false;
        _cleanStreak = 0;
    }

    private void Update()
    {
        if (_isShot)
        {
            Fly();
            return;
        }
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && _isClockRunning && !_isLevelOver && !IsOverUI())
        {
            _isReady = true;
            _pressPos = pos;
            MessageCenter.DispatchMessage("PlayerAnim", new MessageEntity("Ready"));
        }
        if (_isReady && Input.GetMouseButtonUp(0))
        {
            _isReady = false;
            Vector2 drag = pos - _pressPos;
            if (drag.magnitude < _minDrag || _isLevelOver)
            {
                MessageCenter.DispatchMessage("PlayerAnim", new MessageEntity("Idle"));
                return;
            }
            Vector2 velocity = drag * _power;
            if (velocity.magnitude > _maxSpeed)
            {
                velocity = velocity.normalized * _maxSpeed;
            }
            Shoot(velocity);
        }
    }

    private void Shoot(Vector2 velocity)
    {
        _isShot = true;
        MessageCenter.DispatchMessage("PlayerAnim", new MessageEntity("Shot"));
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            sr.enabled = true;
        }
        _body.bodyType = RigidbodyType2D.Dynamic;
        _body.gravityScale = _gravityScale;
        _body.velocity = velocity;
    }

    /// <summary>
    /// Ends the ball once it is below the screen or has flown too long (e.g. resting on the rim).
    /// </summary>
    private void Fly()
    {
        _flightTime += Time.deltaTime;
        Camera cam = Camera.main;
        float bottom = cam.transform.position.y - cam.orthographicSize - 1f;
        if (_isGone || (transform.position.y > bottom && _flightTime < _maxFlightTime))
        {
            return;
        }
        _isGone = true;
        if (!_isScored)
        {
            _cleanStreak = 0;
        }
        MessageCenter.DispatchMessage("NextBall");
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!_isShot)
        {
            return;
        }
        if (col.GetComponent<CheckCleanShot>() != null)
        {
            _isRimTouched = true;
        }
        else if (col.GetComponent<GoalAudioEffect>() != null && !_isScored && _body.velocity.y < 0)
        {
            _isScored = true;
            if (_isRimTouched)
            {
                _cleanStreak = 0;
                MessageCenter.DispatchMessage("Score");
            }
            else
            {
                MessageCenter.DispatchMessage("CleanShot", new MessageEntity(null, Mathf.Min(_cleanStreak, 2)));
                _cleanStreak++;
            }
        }
        else if (col.CompareTag("Letter"))
        {
            MessageCenter.DispatchMessage("GetLetter", new MessageEntity(col.gameObject.name));
            Destroy(col.gameObject);
        }
    }

    private static bool IsOverUI()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }
}
