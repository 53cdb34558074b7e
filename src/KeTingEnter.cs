/*
 * Runs the living-room hub, where three buttons each start a sub-task and zoom the camera in.
 * Update eases the orthographic size and height toward the current target. Each "返回客厅" message
 * adds to the score and, four seconds later, restores the starting view and re-shows the buttons
 * that are left. The third return sends the end animation and stores the "KeTingFinish" flag,
 * which Start reads on later runs to swap all three button sprites. Trash pickups arrive as "捡垃圾"
 * messages and close that task at seven.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeTingEnter : MonoBehaviour
{
    [SerializeField] private Button _btnLaJi;
    [SerializeField] private Button _btnXiChen;
    [SerializeField] private Button _btnChuangHu;
    [SerializeField] private Camera _camera;
    [SerializeField] private Image _imgChange;
    [SerializeField] private GameObject _spriteCH;
    [SerializeField] private GameObject _ChuangHuObj;
    [SerializeField] private GameObject _spriteChenAi;
    [SerializeField] private GameObject _ChenAiObj;
    private bool _isXiChen;
    [SerializeField] private GameObject _LaJiObj;
    /// <summary>
    /// Drag scripts found under the "垃圾分类" object. They stay disabled until _btnLaJi is clicked, so
    /// trash cannot be moved early.
    /// </summary>
    private MoveItemLaJi[] _laJiArr;

    /// <summary>
    /// _cameraSize and _originY hold the starting view that returns restore. _targetSize and
    /// _targetY are what Update eases toward.
    /// </summary>
    private float _cameraSize;
    private float _originY;
    private float _cameraY;
    private float _targetSize;
    private float _targetY;
    private float _speed = 3f;
    private bool _isMove;
    /// <summary>
    /// Number of "捡垃圾" messages received. _score counts returns to this room.
    /// </summary>
    private int _count;
    private int _score;
    /// <summary>
    /// Holds only the _btnLaJi and _btnChuangHu objects. A button removed after its task stays
    /// hidden when SetBtnState(true) re-shows the others.
    /// </summary>
    private List<GameObject> _btnList = new List<GameObject>();

    private void Awake()
    {
        MessageCenter.AddMsgListener("返回客厅", OnReturnLivingRoom);
        MessageCenter.AddMsgListener("捡垃圾", OnJianLaJi);
        // An active object with exactly this name must exist when Awake runs.
        GameObject go = GameObject.Find("垃圾分类");
        _laJiArr = go.GetComponentsInChildren<MoveItemLaJi>();
        SetLaJiState(false);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("返回客厅", OnReturnLivingRoom);
        MessageCenter.RemoveMsgListener("捡垃圾", OnJianLaJi);
    }

    private void OnReturnLivingRoom(MessageEntity msgEntity)
    {
        // The score rises at once, while the camera reset and button changes wait four seconds.
        _score++;

        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(4, () =>
        {
            _isMove = true;
            _targetSize = _cameraSize;
            _targetY = _originY;
            SetBtnState(true);
            // Until the dust task is started, _btnXiChen is shown only when _btnLaJi is inactive,
            // so the dust task is offered after the trash task.
            if (!_isXiChen)
            {
                _btnXiChen.gameObject.SetActive(!_btnLaJi.gameObject.activeSelf);
            }
            // The third return from any sub-task sends the end animation and sets the flag that
            // Start checks.
            if (_score >= 3)
            {
                MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("清洁客厅"));
                PlayerPrefs.SetInt("KeTingFinish", 1);
            }
        });
    }

    private void OnJianLaJi(MessageEntity msgEntity)
    {
        _count++;
        // Seven trash items complete the task. OnReturnLivingRoom is called directly here, and
        // that call counts toward _score like a "返回客厅" message does.
        if (_count >= 7)
        {
            MessageCenter.DispatchMessage("FINISH_LEVEL", new MessageEntity(null, 1));
            Destroy(_LaJiObj, 1);
            OnReturnLivingRoom(null);
        }
    }

    void Start()
    {
        _btnList.Add(_btnLaJi.gameObject);
        _btnList.Add(_btnChuangHu.gameObject);
        _btnLaJi.onClick.AddListener(OnBtnLaJiClick);
        _btnXiChen.onClick.AddListener(OnBtnXiChenClick);
        _btnChuangHu.onClick.AddListener(OnBtnChuangHuClick);
        // The starting zoom and height are captured before any button moves the camera, and they
        // become the return target.
        _cameraSize = _camera.orthographicSize;
        _cameraY = _camera.transform.position.y;
        _originY = _camera.transform.position.y;

        // Once the room was finished in an earlier run, all three buttons take _imgChange's sprite
        // at its native size.
        if(PlayerPrefs.GetInt("KeTingFinish") == 1)
        {
            _btnLaJi.gameObject.GetComponent<Image>().sprite = _imgChange.sprite;
            _btnLaJi.gameObject.GetComponent<Image>().SetNativeSize();
            _btnXiChen.gameObject.GetComponent<Image>().sprite = _imgChange.sprite;
            _btnXiChen.gameObject.GetComponent<Image>().SetNativeSize();
            _btnChuangHu.gameObject.GetComponent<Image>().sprite = _imgChange.sprite;
            _btnChuangHu.gameObject.GetComponent<Image>().SetNativeSize();
        }
    }

    private void Update()
    {
        if (_isMove)
        {
            // Easing stops when both size and height are within 0.01 of the target. Lerp with
            // Time.deltaTime * 3 closes a share of the gap each frame, for example about 5% at 60
            // fps.
            if (Mathf.Abs(_targetSize - _camera.orthographicSize) > 0.01 || 
                Mathf.Abs(_targetY - _camera.transform.position.y) > 0.01)
            {
                _camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, _targetSize, Time.deltaTime * _speed);
                _cameraY = Mathf.Lerp(_cameraY, _targetY, Time.deltaTime * _speed);
                // X is fixed at 0 and Z at -10, so only height and zoom change.
                _camera.transform.position = new Vector3(0, _cameraY, -10);      
            }
        }
    }

    private void OnBtnLaJiClick()
    {
        Debug.Log("点击感叹号声音");
        //音频
        Singleton<AudioManager>.Instance.PlayEffect("按钮3");

        _isMove = true;
        _targetSize = 4.5f;
        _targetY = -0.6f;
        SetLaJiState(true);
        // The buttons are hidden first. _btnLaJi is then dropped from the list, so later returns
        // do not bring it back.
        SetBtnState(false);
        _btnList.Remove(_btnLaJi.gameObject);
        // Shows a tip on every trash item, whether or not it has already been collected.
        SetLaJiTips();
    }
    private void OnBtnXiChenClick()
    {
        Debug.Log("点击感叹号声音");
        //音频
        Singleton<AudioManager>.Instance.PlayEffect("按钮3");

        _isMove = true;
        _targetSize = 4.5f;
        _targetY = -0.6f;
        _spriteChenAi.SetActive(false);
        _ChenAiObj.SetActive(true);
        // _isXiChen stops returns from showing this button again. _btnXiChen is not in _btnList,
        // so it is hidden directly.
        _isXiChen = true;
        _btnChuangHu.gameObject.SetActive(false);
        _btnXiChen.gameObject.SetActive(false);
    }
    private void OnBtnChuangHuClick()
    {
        Debug.Log("点击感叹号声音");
        //音频
        Singleton<AudioManager>.Instance.PlayEffect("按钮3");

        _isMove = true;
        _targetSize = 2.8f;
        _targetY = 1.5f;
        _spriteCH.SetActive(false);
        _ChuangHuObj.SetActive(true);
        SetBtnState(false);
        _btnList.Remove(_btnChuangHu.gameObject);
        // _btnXiChen is outside _btnList, so SetBtnState(false) does not hide it and this line
        // does.
        _btnXiChen.gameObject.SetActive(false);
    }


    private void SetLaJiState(bool state)
    {
        for (int i = 0; i < _laJiArr.Length; i++)
        {
            _laJiArr[i].enabled = state;
        }
    }

    private void SetLaJiTips()
    {
        for (int i = 0; i < _laJiArr.Length; i++)
        {
            Singleton<TipsManager>.Instance.Show(_laJiArr[i].transform, 1);
        }
    }

    /// <summary>
    /// Only objects still in _btnList are affected.
    /// </summary>
    private void SetBtnState(bool state)
    {
        for (int i = 0; i < _btnList.Count; i++)
        {
            _btnList[i].SetActive(state);
        }
    }
}
