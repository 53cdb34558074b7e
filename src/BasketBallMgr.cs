/*
 * Runs one basketball level. It picks the backdrop, ball prefab and player animation set from the
 * saved level, and keeps one ball and one basket alive at a time, sometimes with a collectable
 * letter beside the basket. Messages drive it: NextBall respawns the ball and basket, GetLetter
 * counts letters, FinishCurLevel stops spawning, and WVContinueBasketball resumes play with 30
 * seconds. Setup runs in Awake so the player's animation suffix is set before its Start. Start
 * then spawns the first pair and sends the level and goal to the UI. Four letters or the A key end
 * the level early as a pass.
 */
using UnityEngine;

public class BasketBallMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _preBalls;
    [SerializeField]
    private GameObject _preBasket;
    [SerializeField]
    private GameObject[] _letters;
    [SerializeField]
    private PlayerCtrl _curPlayer;
    [SerializeField]
    private GameObject _scene1;
    [SerializeField]
    private GameObject _scene2;

    /// <summary>
    /// Counts the letters collected this run. It picks the next entry of _indexArr and ends the
    /// level when it reaches 4.
    /// </summary>
    private int _index;
    /// <summary>
    /// Shuffled order of letter prefabs, so letters appear in random order and each at most once
    /// per run.
    /// </summary>
    private int[] _indexArr = new int[4];
    private GameObject _curBasket;
    private GameObject _curLetter;
    private GameObject _curBallPref;
    private GameObject _curBall;

    private bool _isFinishCurLevel;
    private int _curLevel;
    //每一关的目标数
    private static int[] _levelGoal = new int[] {5,8,
                                                15,18,
                                                25,30,
                                                35,40,
                                                45,50 };

    [SerializeField]
    private GameObject _psCanvas;

    void Awake()
    {
        Init();

        MessageCenter.AddMsgListener("NextBall", OnNextBall);
        MessageCenter.AddMsgListener("GetLetter", OnGetLetter);
        MessageCenter.AddMsgListener("FinishCurLevel", OnFinishCurLevel);
        MessageCenter.AddMsgListener("WVContinueBasketball", OnWVContinueBasketball);
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("NextBall", OnNextBall);
        MessageCenter.RemoveMsgListener("GetLetter", OnGetLetter);
        MessageCenter.RemoveMsgListener("FinishCurLevel", OnFinishCurLevel);
        MessageCenter.RemoveMsgListener("WVContinueBasketball", OnWVContinueBasketball);
    }

    /// <summary>
    /// 监听看视频之后重新开始游戏
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnWVContinueBasketball(MessageEntity msgEntity)
    {
        _isFinishCurLevel = false;
        // The countdown stops ticking at 0 but keeps its running flag set, so writing 30 here
        // makes it tick again without a new Countdown message.
        GameObject.Find("CountDown").GetComponentInChildren<CountdownCtrl>().TotalTime = 30;
        if (_curBall != null)
            Destroy(_curBall);
        CreateBall(_curBallPref);
        CreateBasket();
    }

    void Start()
    {
        // The letter order must exist before the first basket, because CreateBasket may already
        // place a letter.
        _indexArr = RandomTheNum( 4);
        CreateBall(_curBallPref);
        CreateBasket();

        SetUIData(_curLevel);

        AudioManager.Instance.PlayBGM("BGM1");
    }

    /// <summary>
    /// 设置关卡参数
    /// </summary>
    private void Init()
    {
        // A saved level outside 1..10 is reset to 1, so play loops back to 1 after level 10.
        if (PlayerPrefs.GetInt("CurLevel") <= 0 ||
            PlayerPrefs.GetInt("CurLevel") > _levelGoal.Length)
            PlayerPrefs.SetInt("CurLevel", 1);

        _curLevel = PlayerPrefs.GetInt("CurLevel");

        if (_curLevel <= 5)
            _scene1.SetActive(true);
        else if (_curLevel > 5)
        {
            _scene2.SetActive(true);
        }

        // Ball and animation suffix go by tier: levels 1-3 use ball 0 and no suffix, 4-6 use ball
        // 1 with "2", and 7-10 use ball 2 with "3". Level 5, for example, plays "JumpShot2".
        if (_curLevel < 4)
        {
            _curBallPref = _preBalls[0];
            _curPlayer.SetPlayAnimAdd(string.Empty);
        }
        else if (_curLevel >= 4 && _curLevel < 7)
        {
            _curBallPref = _preBalls[1];
            _curPlayer.SetPlayAnimAdd("2");
        }
        else if (_curLevel >= 7)
        {
            _curBallPref = _preBalls[2];
            _curPlayer.SetPlayAnimAdd("3");
        }
    }


    private void OnFinishCurLevel(MessageEntity msgEntity)
    {
        _isFinishCurLevel = true;
    }

    private void SetUIData(int level)
    {
        // Sends the level as Value[0] and the goal as Value[1]. Level 3, for example, sends goal
        // _levelGoal[2] = 15.
        MessageCenter.DispatchMessage("SetUIData", new MessageEntity(null, level,_levelGoal[level-1]));
    }

    private void OnNextBall(MessageEntity msgEntity)
    {
        CreateBall(_curBallPref);
        CreateBasket();
    }

    private void OnGetLetter(MessageEntity msgEntity)
    {
        // Moving _index forward also makes CreateLetter offer the next letter in the shuffled
        // order.
        _index++;
        //控制一局内最多是四个字母
        if (_index == 4)
            QuickFinishLevel();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            QuickFinishLevel();
        }
    }

    private void QuickFinishLevel()
    {
        // Stops new spawns and the countdown and shows the particle canvas. It then has the UI
        // pass the level after 4 seconds without the victory panel.
        _isFinishCurLevel = true;
        MessageCenter.DispatchMessage("Countdown", new MessageEntity(null, false));
        _psCanvas.SetActive(true);
        GameObject.Find("UIBasketBallCanvas").GetComponent<UIBasketBallMgr>().LoadLevel(true, 4, true);
    }

    /// <summary>
    /// 测试用
    /// </summary>
    /// <param name="prefBall"></param>
    private void TestShot(GameObject prefBall)
    {
        _curBasket.GetComponent<BasketMove>().StopMove();
        GameObject ball = Instantiate(prefBall);
        ball.transform.position = new Vector3(-4.5f, 4.5f);
        Destroy(ball.GetComponent<BallCtrl>());
        ball.GetComponent<SpriteRenderer>().enabled = true;

        GameObject backboard = GameObject.FindGameObjectWithTag("Backboard");
        ball.AddComponent<AutoBall>().AutoMove(backboard);
    }

    private void CreateBall(GameObject prefBall)
    {
        // After the level finishes no new ball appears; in this class only WVContinueBasketball
        // clears the flag.
        if (_isFinishCurLevel)
        {
            return;
        }
        _curBall = Instantiate(prefBall);
    }

    private void CreateBasket()
    {
        if (_isFinishCurLevel)
        {
            return;
        }
        // The previous basket and letter are removed first, so only one of each exists.
        if (_curBasket != null)
            Destroy(_curBasket);
        if (_curLetter != null)
            Destroy(_curLetter);
        _curBasket = Instantiate(_preBasket);
        _curBasket.transform.position = new Vector3(Random.Range(0, 3.0f), Random.Range(-2.5f, 6.0f));
        // Integer Random.Range excludes the top value, giving 0..9. A 0 or 1 (20%) adds a letter,
        // 2 (10%) slides the basket sideways, 3 (10%) moves it up and down, and 4..9 leave it
        // still, so a letter basket never moves.
        int range = Random.Range(0, 10);
        if (range < 2)
        {
            CreateLetter();
        }
        if (range == 2)
        {
            _curBasket.GetComponent<BasketMove>().MoveHorizontal();
        }
        if (range == 3)
        {
            _curBasket.GetComponent<BasketMove>().MoveVertical();
        }
    }

    private void CreateLetter()
    {
        // No more letters are offered once every prefab has been used.
        if (_index >= _letters.Length)
            return;
        _curLetter = Instantiate(_letters[_indexArr[_index]]);
        // Puts the letter 2.5 to 3 units left of the basket and a whole number of units, from -1
        // to 3, up or down.
        _curLetter.transform.position = _curBasket.transform.position + new Vector3(Random.Range(-2.5f, -3.0f), Random.Range(-1, 4));
    }

    /// <summary>
    /// 随机字母排序
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    private int[] RandomTheNum(int length)
    {
        // Fisher–Yates shuffle: fill 0..length-1, then swap each slot from the end with a random
        // slot at or before it. Length 4 yields an order such as 2,0,3,1.
        int[] arr = new int[length];

        for (int i = 0; i < length; i++)
        {
            arr[i] = i;
        }

        int randomIndex;
        int randomValue;
        for (int j = arr.Length - 1; j > 0; j--)
        {
            randomIndex = Random.Range(0, j + 1);
            randomValue = arr[j];
            arr[j] = arr[randomIndex];
            arr[randomIndex] = randomValue;
        }
        return arr;
    }
}
