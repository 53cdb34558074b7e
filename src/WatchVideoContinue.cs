/*
 * Singleton Unity component that runs a "watch a video to continue" prompt shared by several
 * mini-games. SetContinueUI localizes and animates the prompt in; its yes button asks the current
 * Android activity to show a video ad, while no, or a failed video, restores time scale and
 * broadcasts exit messages. AfterVideoBasketBall instead starts a sprite countdown that ends by
 * broadcasting continue messages through MessageCenter. Static flags IsWatchVideo and
 * IsLoadSuccess are only written by the public callback methods.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoContinue : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until this object wakes, and a later instance replaces an
    /// earlier one.
    /// </summary>
    public static WatchVideoContinue Instance;

    [SerializeField]
    private GameObject _continueUI;

    [SerializeField]
    private Button _continuebtn;

    [SerializeField]
    private Button _exitBtn;

    [SerializeField]
    private Image _textIsChinese;

    public static bool IsWatchVideo = false;

    public static bool IsLoadSuccess = true;

    private AndroidJavaObject ajc;

    [SerializeField]
    private GameObject _showloadfailUI;

    [SerializeField]
    private Button _showloadfailbtn;

    /// <summary>
    /// Stored by SetContinueUI and sent only as the payload of the dodge-game continue message.
    /// </summary>
    private int _dgindex;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Clears IsLoadSuccess; LoadSuccessBasketBall sets it back to true.
    /// </summary>
    public void LoadFailBasketBall()
    {
        IsLoadSuccess = false;
        //广告加载 失败回调
    }

    public void LoadSuccessBasketBall()
    {
        IsLoadSuccess = true;
        //广告加载 成功回调
    }

    public void CloseWatchVideo()
    {
        //广告关闭
        IsWatchVideo = false;
    }

    /// <summary>
    /// Swaps the continue prompt for the load-failure panel, whose button restores time scale and
    /// exits.
    /// </summary>
    public void ShowLoadFail()
    {
        _showloadfailUI.SetActive(true);
        _continueUI.SetActive(false);
    }

    /// <summary>
    /// Looks up the current activity on each call and invokes its ShowVideoAD method; nothing comes
    /// back from this call, so the outcome has to arrive through a separate callback.
    /// </summary>
    public void WatchVideoBasketBall()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity"); //获取当前活动的类

        ajc.Call("ShowVideoAD");

        Debug.Log("看广告继续");
    }

    /// <summary>
    /// Restores normal time, hides the prompt and shows the countdown image before the coroutine
    /// starts filling it.
    /// </summary>
    public void AfterVideoBasketBall()
    {
        Time.timeScale = 1;
        _continueUI.SetActive(false);
        _reciprocalUI.gameObject.SetActive(true);
        StartCoroutine(CountdownToContinue());
    }

    /// <summary>
    /// Does the same cleanup as the exit button: time scale back to 1, prompt hidden, exit
    /// broadcast.
    /// </summary>
    public void FailVideoBasketBall()
    {
        Time.timeScale = 1;
        _continueUI.SetActive(false);
        MiniGameExit();
    }

    [SerializeField]
    private Image _reciprocalUI;

    [SerializeField]
    private Sprite[] _reciprocalPres;

    /// <summary>
    /// Only when set does Start call InitVideoAds on the Android activity.
    /// </summary>
    public bool _watchVideoContinue = false;

    private void Start()
    {
        if (_watchVideoContinue)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            ajc = jc.GetStatic<AndroidJavaObject>("currentActivity"); //获取当前活动的类

            ajc.Call("InitVideoAds");
        }
        _continuebtn.onClick.AddListener(() =>
        {
            WatchVideoBasketBall();
        });
        _exitBtn.onClick.AddListener(() =>
        {
            Debug.Log("看广告 按否");

            Time.timeScale = 1;
            _continueUI.SetActive(false);
            MiniGameExit();
        });
        _showloadfailbtn.onClick.AddListener(() =>
        {
            Time.timeScale = 1;
            _showloadfailUI.SetActive(false);
            MiniGameExit();
        });
    }

    [SerializeField]
    private Image _jingGao;

    [SerializeField]
    private Transform _TV;

    /// <summary>
    /// Loads localized sprites, resizes them to native size, then fades the title and its panel in
    /// while the panel slides to local y 0; the buttons fade in and start looping only after that
    /// slide completes.
    /// </summary>
    public void SetContinueUI(int dgindex = 0, bool b = true)
    {
        _dgindex = dgindex;
        _textIsChinese.sprite = LanguageLocalization.GetSprite("奖励界面UI");

        _textIsChinese.SetNativeSize();
        _continuebtn.GetComponent<Image>().sprite = LanguageLocalization.GetSprite("是");
        _exitBtn.GetComponent<Image>().sprite = LanguageLocalization.GetSprite("否");
        _continuebtn.GetComponent<Image>().SetNativeSize();
        _exitBtn.GetComponent<Image>().SetNativeSize();
        _continueUI.SetActive(true);
        _textIsChinese.DOFade(1f, 0.5f);
        _textIsChinese.transform.parent.GetComponent<Image>().DOFade(1, 0.5f);
        _textIsChinese.transform.parent.DOLocalMoveY(0f, 0.5f).SetEase(Ease.InOutBack).onComplete = () =>
        {
            _continuebtn.GetComponent<Image>().DOFade(1f, 0.5f);
            _exitBtn.GetComponent<Image>().DOFade(1f, 0.5f);
            SetContinueBtnAnim();
        };
    }

    /// <summary>
    /// Keeps the endless tweens below from being created again when SetContinueUI runs more than
    /// once.
    /// </summary>
    private bool _continueBtnAnim = false;

    private void SetContinueBtnAnim()
    {
        if (_continueBtnAnim)
        {
            return;
        }
        _continueBtnAnim = true;

        _continuebtn.gameObject.SetActive(true);
        _TV.gameObject.SetActive(true);
        // SetLoops(-1) repeats forever; the warning fade restarts each loop, while the rotation
        // and the 1.2 scale swing back and forth.
        _jingGao.DOFade(0f, 0.5f).SetLoops(-1);
        _TV.DOPunchRotation(new Vector3(0, 0, 20), 0.5f, 10, 1).SetLoops(-1, LoopType.Yoyo);
        _continuebtn.transform.DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    //倒计时 继续游戏
    private IEnumerator CountdownToContinue()
    {
        // Counts down from the array length: with 3 sprites it shows index 2, then 1, then 0, one
        // second apart, then continues; an empty array continues at once.
        int i = _reciprocalPres.Length;
        while (i > 0)
        {
            _reciprocalUI.DOFade(1f, 0.1f);
            // Each sprite starts at scale 2, bounces to 1 over 0.3 s and then fades for 0.5 s,
            // which fits inside the 1 s step.
            _reciprocalUI.transform.localScale = new Vector3(2f, 2f, 2f);
            _reciprocalUI.sprite = _reciprocalPres[i - 1];
            _reciprocalUI.SetNativeSize();
            _reciprocalUI.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBounce).onComplete = () =>
            {
                _reciprocalUI.DOFade(0f, 0.5f);
            };

            yield return new WaitForSeconds(1f);
            i--;
        }
        MiniGameContinue();
    }

    /// <summary>
    /// Broadcasts a continue message for each mini-game name; only the dodge-game message carries
    /// _dgindex.
    /// </summary>
    private void MiniGameContinue()
    {
        MessageCenter.DispatchMessage("WVContinueHighRisers");
        MessageCenter.DispatchMessage("WVContinueDodgeGame", new MessageEntity(null, _dgindex));
        MessageCenter.DispatchMessage("WVContinueShotGame");
        MessageCenter.DispatchMessage("WVContinueHFruit");
        MessageCenter.DispatchMessage("WVContinueAimedShot");
        MessageCenter.DispatchMessage("PillWatchVideoContinue");
        MessageCenter.DispatchMessage("MiniCarContinue");
        MessageCenter.DispatchMessage("MVContinuePFPenguin");
        MessageCenter.DispatchMessage("WVContinueBasketball");
    }
    private void MiniGameExit()
    {
        MessageCenter.DispatchMessage("WVExitHighRisers");
        MessageCenter.DispatchMessage("WVExitDodgeGame");
        MessageCenter.DispatchMessage("WVExitShotGame");
        MessageCenter.DispatchMessage("WVExitHFruit");
        MessageCenter.DispatchMessage("WVExitAimedShot");
        MessageCenter.DispatchMessage("PillWatchVideoExit");
        MessageCenter.DispatchMessage("MiniCarExit");
        MessageCenter.DispatchMessage("WVExitBasketball");
    }
}
