/*
 * Keeps the round timer. It follows the backboard, counts whole seconds down while the Countdown
 * message has switched it on, and adds bonus time for clean shots. At zero it sends
 * FinishCurLevel, then offers one watch-video continue or fails the round; the exit message fails
 * it at once. Failing shows an ad and has UIBasketBallMgr reload the same level.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownCtrl : MonoBehaviour
{
    public int TotalTime = 60;
    /// <summary>
    /// Time left until the next one-second tick; it is refilled to 1 on each tick.
    /// </summary>
    private float _timer = 1;

    private GameObject _backBoard;
    private Text _txtTime;
    private bool _isStartCountdown;

    public bool IsWatchVedio;
    /// <summary>
    /// Counts how often time ran out this round; only the first timeout may offer a continue.
    /// </summary>
    private int _watchVideoCount;

    void Awake()
    {
        MessageCenter.AddMsgListener("CleanShot", OnCleanShot);
        MessageCenter.AddMsgListener("Countdown", OnCountdown);
        MessageCenter.AddMsgListener("WVExitBasketball", OnWVExitBasketball);

    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("CleanShot", OnCleanShot);
        MessageCenter.RemoveMsgListener("Countdown", OnCountdown);
        MessageCenter.RemoveMsgListener("WVExitBasketball", OnWVExitBasketball);
    }
    /// <summary>
    /// 监听退出按钮
    /// </summary>
    /// <param name="me"></param>
    private void OnWVExitBasketball(MessageEntity me)
    {
        GameFail();
    }
    void Start()
    {
        _txtTime = GetComponentInChildren<Text>();
    }

    private void OnCountdown(MessageEntity me)
    {
        _isStartCountdown = (bool)me.Value[0];
    }

    private void OnCleanShot(MessageEntity me)
    {
        // Value[0] is the clean-shot tier: 0 adds 2 seconds, 1 adds 4, 2 adds 8, and any other
        // value adds nothing. The label shows the new total only at the next tick.
        switch ((int)me.Value[0])
        {
            case 0:
                TotalTime += 2;
                break;
            case 1:
                TotalTime += 4;
                break;
            case 2:
                TotalTime += 8;
                break;
            default:
                break;
        }
    }

    void Update()
    {
        // The backboard may not exist yet, so it is looked up each frame until found. After that
        // the timer follows it at a 0.75 offset on x and y.
        if (_backBoard == null)
            _backBoard = GameObject.FindGameObjectWithTag("Backboard");
        else
        {
            transform.position = _backBoard.transform.position + new Vector3(0.75f, 0.75f);
        }

        if (_isStartCountdown)
        {
            // Once TotalTime is 0 no more ticks occur, though the flag stays on.
            if (TotalTime > 0)
            {
                _timer -= Time.deltaTime;
                if (_timer <= 0)
                {
                    _timer = 1;
                    TotalTime--;
                    _txtTime.text = TotalTime.ToString();
                    if (TotalTime == 0)
                    {
                        //禁止球的发射
                        MessageCenter.DispatchMessage("FinishCurLevel", null);

                        if (IsWatchVedio)
                        {
                            _watchVideoCount++;
                            // With IsWatchVedio set, a count of 1 offers a continue and a count of
                            // 2 fails the round.
                            if (_watchVideoCount < 2)
                            {
                                WatchVideoContinue.Instance.SetContinueUI(0, true);
                            }
                            else
                            {
                                GameFail();
                            }
                        }
                        else
                        {
                            GameFail();
                        }
                    }
                }
            }
        }
    }

    private void GameFail()
    {
        // LoadLevel(false, 3) keeps the saved level and reloads after 3 seconds.
        Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        GameObject.Find("UIBasketBallCanvas").GetComponent<UIBasketBallMgr>().LoadLevel(false, 3);
    }
}
