/*
 * Runs one level of the game and decides its outcome. Start restores the saved level index,
 * clamped to 0..14, and activates that level object. CreateShape then passes that level's shape
 * list to PFOnClickCtrl and PFUI. Messages start and stop a play timer and toggle the hand hint.
 * Fail and Victory are the end states, and a failure blocks any later victory or hint. Victory
 * turns the elapsed time into a star rating, saves it, advances the saved index, wrapping after 15
 * levels, and updates the saved level-button states.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PFMgr : MonoBehaviour {
    /// <summary>
    /// Set in Awake so that other objects can reach the manager from their own Start or later.
    /// </summary>
    public static PFMgr Instance;
    /// <summary>
    /// Static, so the background music starts only once even when the scene is loaded again.
    /// </summary>
    public static bool IsPlayBGM;
    /// <summary>
    /// Static failure count that survives scene reloads; each Fail adds one and a Victory resets it
    /// to zero.
    /// </summary>
    public static int FailCount;
    [SerializeField]
    private PFOnClickCtrl _onClickScr;
    [SerializeField]//关卡
    private GameObject[] _levels;
    [SerializeField]
    private int _index;
    [SerializeField]
    private PFUI _ui;
    [SerializeField]
    private GameObject _nextUI;//下一关UI
    [SerializeField]
    private GameObject _againUI;/*再来一次按钮 */

    /// <summary>
    /// Set by the first PFOnStartTime; from then on Update adds frame time to _time.
    /// </summary>
    private bool _isTime;
    private float _time;
    private int _star;//3,2,1星级
    [SerializeField]
    private GameObject _handTips;//点击小手

    /// <summary>
    /// Set by PFOnStopTime and never cleared, so the time used for the star rating stays fixed from
    /// then on.
    /// </summary>
    private bool _isEndTime;

    private void Awake() {
        Instance = this;
    }

    private void Start () {
        if (!IsPlayBGM) {
            IsPlayBGM = true;
            Singleton<AudioManager>.Instance.PlayBGM("PFBGN1");
        }
        if (PlayerPrefs.GetInt("PFLevelIndex") < 0) {
            PlayerPrefs.SetInt("PFLevelIndex", 0);
        }
        if (PlayerPrefs.GetInt("PFLevelIndex") > 14) {
            PlayerPrefs.SetInt("PFLevelIndex", 14);
        }
        _index = PlayerPrefs.GetInt("PFLevelIndex");
        // The clamp above keeps this index inside the 15 levels the code assumes, as long as
        // _levels holds at least 15 entries.
        _levels[_index].SetActive(true);
        // These three listeners must be removed under the same names in OnDestroy.
        MessageCenter.AddMsgListener("PFOnStartTime", OnStartTime);
        MessageCenter.AddMsgListener("PFOnStopTime", OnStopTime);
        MessageCenter.AddMsgListener("PFOnTipsHand", PFOnTipsHand);
    }

    private void PFOnTipsHand(MessageEntity msgEntity) {
        // After a failure, show-hint and hide-hint messages are both ignored.
        if (_isFail) { return; }
        _handTips.SetActive((bool)msgEntity.Value[0]);
    }

    private void OnDestroy() {
        MessageCenter.RemoveMsgListener("PFOnTipsHand", PFOnTipsHand);
        MessageCenter.RemoveMsgListener("PFOnStartTime", OnStartTime);
        MessageCenter.RemoveMsgListener("PFOnStopTime", OnStopTime);
    }

    public void CreateShape() {
        PFLevelCtrl levelScr = _levels[_index].GetComponent<PFLevelCtrl>();
        // The click controller gets the type list and acid-rain delay and starts spawning at once;
        // the UI gets the same list for its tips.
        _onClickScr.OnSetType(levelScr.GetTypes(), levelScr.GetAcidRainTime());
      
        _ui.SetTipsType(levelScr.GetTypes());
    }

    public void CreateNextShapeUI(string shapeName) {
        _ui.NextShapeUI(shapeName);
    }

    private void OnStartTime(MessageEntity msgEntity) {
        // Repeated start messages are ignored, so only the first one starts the timer.
        if (_isTime) {
            return;
        }
        _isTime = true;
    }

    private void OnStopTime(MessageEntity msgEntity) {
        _isEndTime = true;
    }

    private void Update() {
        if (_isEndTime) {
            return;
        }
        if (_isTime) {
            _time += Time.deltaTime;
        }
    }

    private bool _isFail;
    public void Fail() {
        if (_isFail) { return; }
        _isFail = true;
        // The same UI_ShowAd and AudioManager calls happen on victory, with a different sound.
        Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        Singleton<AudioManager>.Instance.PlayEffect("游戏结束", false);

        _againUI.SetActive(true);
        Debug.Log("失败");

        GetComponentInChildren<ParticleSystem>().Stop();
        // The counter bump and the help reset go through WaitToDoSomething with a zero delay
        // instead of running inline.
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(0, () => {
            FailCount++;
            PFUI.IsHelp = false;
        });
    }

    public void Victory() {
        // A level that has already failed cannot also be won.
        if (_isFail) return;
        _nextUI.SetActive(true);
        Debug.Log("胜利");
        Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        Singleton<AudioManager>.Instance.PlayEffect("胜利", false);
        MessageCenter.DispatchMessage("PFOnPlayPenguinDb", new MessageEntity(null, "Happy"));
        GetComponentInChildren<ParticleSystem>().Play();
        // Runs before _index is advanced, so the stars are saved for the level just won.
        JudgeStar();
        // The level just won shows its stars (3), unless it is already unlocked.
        if (PlayerPrefs.GetInt("PFLevelBtn" + _index) < 2) PlayerPrefs.SetInt("PFLevelBtn" + _index, 3);
        _index++;
        // After the last level (index 14), play wraps back to the first.
        if(_index >= 15) {
            _index = 0;
        }
        PlayerPrefs.SetInt("PFLevelIndex", _index);
        // The next level's button plays its unlock once (2), unless it is already unlocked.
        if (PlayerPrefs.GetInt("PFLevelBtn" + _index) < 2) PlayerPrefs.SetInt("PFLevelBtn" + _index, 2);
        FailCount = 0;
        PFUI.IsHelp = false;
    }

    public void NextType() {
        _ui.NextTips();
    }

    public void SetIsShape(bool isShape) {
        _onClickScr.SetIsShape(isShape);
    }

    public void SetMask() {
        // Fades the sprite on the object found by that name to 75% alpha over one second.
        GameObject.Find("遮罩").GetComponent<SpriteRenderer>().DOFade(0.75f, 1);
    }

    private void JudgeStar() {
        // For example, 35 s gives 2 stars, exactly 20 s gives 2, and 50 s or more gives 1.
        if(_time < 20.0f) {
            _star = 3;
        }
        else if(_time >= 20.0f && _time < 50.0f) {
            _star = 2;
        }
        else {
            _star = 1;
        }
        Singleton<PFJsonConfig>.Instance.SetJson(_index,_star);
    }

}
