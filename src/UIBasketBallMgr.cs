/*
 * Runs the basketball HUD and the end of each round. SetUIData shows the level, stores the goal,
 * sizes the progress bar and opens the tips panel. Score and CleanShot messages add one point
 * each, and clean shots also show a popup and a bonus-time badge. At the goal it sends
 * FinishCurLevel, stops the countdown and calls LoadLevel, which other classes also call on
 * timeout or four letters.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIBasketBallMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _letters;
    [SerializeField]
    private GameObject _goCleanShot;
    [SerializeField]
    private GameObject _goAddTime;
    [SerializeField]
    private Sprite[] _addTimeSprite;
    [SerializeField]
    private Text _txtCurScore;
    /// <summary>
    /// Score for this round; it starts at 0 because every round reloads the scene.
    /// </summary>
    private int _curScore;

    [SerializeField]
    private Text _txtCurLevel;
    private int _curLevel;
    private int _targetScore;
    private bool _isLoadLevel;

    [SerializeField]
    private GameObject _mask;
    [SerializeField]
    private GameObject _victoryUI;
    [SerializeField]
    private GameObject _defeatUI;
    [SerializeField]
    private GameObject _goTips;

    void Awake()
    {
        MessageCenter.AddMsgListener("GetLetter", OnGetLetter);
        MessageCenter.AddMsgListener("CleanShot", OnCleanShot);
        MessageCenter.AddMsgListener("Score", OnScore);
        MessageCenter.AddMsgListener("SetUIData", OnSetUIData);
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("GetLetter", OnGetLetter);
        MessageCenter.RemoveMsgListener("CleanShot", OnCleanShot);
        MessageCenter.RemoveMsgListener("Score", OnScore);
        MessageCenter.RemoveMsgListener("SetUIData", OnSetUIData);
    }

    private void OnSetUIData(MessageEntity me)
    {
        _curLevel = (int)me.Value[0];
        _txtCurLevel.text = _curLevel.ToString();
        _targetScore = (int)me.Value[1];
        // The bar's full length equals the goal, so each point fills one goal-th of it.
        BasketBall_CommonProgress.Instance.MaxProgress = _targetScore;

        ShowTips();
    }

    void Start()
    {
        _txtCurScore.text = _curScore.ToString();
    }

    private void ShowTips()
    {
        _goTips.SetActive(true);
        _goTips.GetComponent<UITipsCtrl>().ShowTips(_targetScore);
    }

    /// <summary>
    /// 进行计分
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnScore(MessageEntity msgEntity)
    {
        Score();

        // With goal 5 the fifth point ends the round; Score ignores points past the goal.
        if (_curScore >= _targetScore)
        {
            //禁止球的发射
            MessageCenter.DispatchMessage("FinishCurLevel", null);
            MessageCenter.DispatchMessage("Countdown", new MessageEntity(null, false));
            LoadLevel();
        }
    }

    /// <summary>
    /// 通关
    /// </summary>
    /// <param name="isNextLevel"></param>
    /// <param name="delay"></param>
    /// <param name="isGetFourLetters"></param>
    public void LoadLevel(bool isNextLevel = true, float delay = 3,bool isGetFourLetters = false)
    {
        // A round ends once: a later call (a ball still in flight scoring) changes nothing.
        if (_isLoadLevel)
        {
            return;
        }
        _isLoadLevel = true;
        if (isNextLevel)
        {
            // The level is saved before the reload. BasketBallMgr.Init then reads it and wraps 11
            // back to 1.
            PlayerPrefs.SetInt("CurLevel", _curLevel += 1);
            // The four-letter pass skips the victory panel.
            if(!isGetFourLetters)
                _victoryUI.SetActive(true);
        }
        else
        {
            _defeatUI.SetActive(true);
        }

        // After the delay the mask fades to opaque over 1 second. The canvas is raised to sorting
        // order 100 and pending WaitToDoSomething coroutines are stopped before the active scene
        // reloads.
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(delay, () =>
        {
            _mask.SetActive(true);
            //突然有一个黑幕
            _mask.GetComponent<Image>().DOFade(1, 1).OnComplete(() =>
            {
                GetComponent<Canvas>().sortingOrder = 100;
                Singleton<WaitToDoSomething>.Instance.StopAllCoroutines();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            });
        });
    }

    private void Score()
    {
        // Capped at the goal so the label and bar never pass it.
        if (_curScore >= _targetScore)
        {
            return;
        }
        _curScore++;
        _txtCurScore.text = _curScore.ToString();
        //进度条
        BasketBall_CommonProgress.Instance.SetProgress(_curScore);
    }

    /// <summary>
    /// 字母显示
    /// </summary>
    /// <param name="me"></param>
    private void OnGetLetter(MessageEntity me)
    {
        for (int i = 0; i < _letters.Length; i++)
        {
            // Shows the first hidden letter icon whose name appears in the message key, at most
            // one per message. A key matching no hidden icon changes nothing.
            if (me.Key.Contains(_letters[i].name) && !_letters[i].activeSelf)
            {
                _letters[i].SetActive(true);
                _letters[i].transform.DOPunchScale(new Vector3(0.2f, 0.2f), 0.3f, 10, 1);
                break;
            }
        }
    }

    /// <summary>
    /// 交叉显示 Cleanshot和得分
    /// </summary>
    /// <param name="me"></param>
    private void OnCleanShot(MessageEntity me)
    {
        ShowUIObj(_goCleanShot);
        // Value[0] picks both the badge sprite here and the bonus seconds in CountdownCtrl, so
        // _addTimeSprite needs an entry for each tier sent.
        ShowAddTime((int)me.Value[0]);
        // A clean shot also counts as a normal point.
        OnScore(me);
    }

    /// <summary>
    /// 显示加时动画
    /// </summary>
    /// <param name="index"></param>
    private void ShowAddTime(int index)
    {
        Vector3 pos = GameObject.FindGameObjectWithTag("Backboard").transform.position;
        pos.y += 2;
        _goAddTime.transform.position = pos;
        _goAddTime.GetComponent<Image>().sprite = _addTimeSprite[index];
        ShowUIObj(_goAddTime);
    }

    /// <summary>
    /// 缩放淡出效果
    /// </summary>
    /// <param name="go"></param>
    private void ShowUIObj(GameObject go)
    {
        // Pops the object to full size in 0.5 s, then floats it up 1.5 units while fading it out
        // over 1 s. Finally it returns it to zero scale and white so the next call starts fresh.
        Image img = go.GetComponent<Image>();
        go.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            go.transform.DOMoveY(go.transform.position.y + 1.5f, 1);
            img.DOFade(0, 1).OnComplete(() =>
            {
                go.transform.position = Vector3.zero;
                go.transform.localScale = Vector3.zero;
                img.color = Color.white;
            });
        });
    }
}
