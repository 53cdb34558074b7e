/*
 * Plays an end-of-game sequence in steps, each started by the previous step's completion callback.
 * First the title fades in and shakes, then the left animation and armature play, then the right
 * pair. Once the right armature completes and VoiceManager reports its effects done, Update loads
 * the level-selection scene, counts the play in PlayerPrefs and destroys the object a second
 * later. The skip button takes the same exit at once and stops pending voices.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 动画播放脚本
/// </summary>
public class Game_Animations : MonoBehaviour {
    public UnityEngine.Animation animationLeft;
    public UnityEngine.Animation animationRight;
    public Image[] imgs;
    [SerializeField]
    private Button _btnSkip;
    [SerializeField]
    private Text _txtTitle;
    public string TitleKey;

    private UnityArmatureComponent _leftBone;//存储左边骨架信息
    private UnityArmatureComponent _rightBone;//存储右边骨架信息
    private bool _isAnimFinish;//判断动画是否播放完成
    /// <summary>
    /// Holds the GamePlayTimes preference. It is read in Start and written back, incremented, on
    /// each exit to the next scene.
    /// </summary>
    private int _playTimes;
    private void Start()
    {
        Singleton<UI_ShowAd>.Instance.LoadNShow(false);

        _playTimes = PlayerPrefs.GetInt("GamePlayTimes");
        _btnSkip.gameObject.GetComponent<Image>().sprite = LanguageLocalization.GetSprite("跳过");//设置跳过按钮图片
        _btnSkip.onClick.AddListener(OnBtnSkipClick);//添加监测跳过按钮的回调函数监听事件
        _leftBone = animationLeft.gameObject.GetComponent<UnityArmatureComponent>();//获取左边骨架组件
        _rightBone = animationRight.gameObject.GetComponent<UnityArmatureComponent>();//获取右边骨架组件
        _txtTitle.gameObject.SetActive(true);//设置字幕以动画方式出现
        _txtTitle.DOFade(1f, 0.5f);//修改透明度
        // The left animation starts only when the shake finishes, so the title leads the sequence.
        _txtTitle.transform.DOShakeScale(0.8f, 1f, 10, 90f, true).onComplete = OnDoTextComplete;//设置文本动画分步骤播放
        _txtTitle.text = LanguageLocalization.GetLanguage(TitleKey);//设置字幕

        //添加播放监听事件
        _leftBone.AddDBEventListener(EventObject.COMPLETE, OnLeftBoneAnimComplete);
        _rightBone.AddDBEventListener(EventObject.COMPLETE, OnRightBoneAnimComplete);

        _isAnimFinish = false;//初始化动画播放情况
    }

    /// <summary>
    /// 播放左边动画
    /// </summary>
    private void OnDoTextComplete() {
        animationLeft.gameObject.SetActive(true);
        animationLeft.Play();//播放左边动画
        //判断左边骨架动画集合里是否有Step命名的动画
        if(_leftBone.animation.animationNames.Contains("Step")) {
            // A play count of 1 runs the clip once so that its COMPLETE event fires and hands off
            // to the right side. If neither named clip exists, nothing plays and the sequence
            // stops here.
            _leftBone.animation.Play("Step", 1);//播放左边骨架动画Step  循环播放一次
        } else if(_leftBone.animation.animationNames.Contains("Step1")) {
            _leftBone.animation.Play("Step1", 1);//播放左边骨架动画Step1  循环播放一次
        }
    }

    /// <summary>
    /// 动画播放完成 场景切换
    /// </summary>
    private void Update() {
        if(_isAnimFinish && VoiceManager.Instance.IsFinishEffect) {//如果右边动画播放完成且场景所有音效播放完了
            LoadToMiniGame();
            // Clearing the flag makes the condition false, so the scene is not loaded again every
            // frame during the one-second delay before destruction.
            VoiceManager.Instance.IsFinishEffect = false;
            Destroy(gameObject,1f);
        }

    }
    /// <summary>
    /// 左边移动动画监听回调函数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eventObject"></param>
    private void OnLeftBoneAnimComplete(string type, EventObject eventObject) {
        animationRight.gameObject.SetActive(true);
        animationRight.Play();
        _leftBone.animation.Play("Step", -1);
        if(_rightBone.animation.animationNames.Contains("Step")) {
            _rightBone.animation.Play("Step", 1);
        } else if(_rightBone.animation.animationNames.Contains("newAnimation")) {
            _rightBone.animation.Play("newAnimation", 1);
        }
    }
    /// <summary>
    /// 右边移动动画监听回调函数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eventObject"></param>
    private void OnRightBoneAnimComplete(string type, EventObject eventObject) {
        _isAnimFinish = true;//动画播放完成
        _rightBone.animation.Play("Step", -1);//右边骨架动画循环播放
    }

    /// <summary>
    /// 回调跳过事件
    /// </summary>
    private void OnBtnSkipClick() {
        LoadToMiniGame();
        VoiceManager.Instance.StopDelayCallVoices();
        Destroy(gameObject,1f);
    }
    /// <summary>
    /// 场景切换
    /// </summary>
    private void LoadToMiniGame() {
        // Both branches load the same scene. The first exit also stores PlayTimes as 1, so later
        // calls skip that write.
        if (PlayerPrefs.GetInt("PlayTimes") == 0) {
            NormalSingleton<SceneMgr>.Instance.LoadNextScene("关卡选择");//进入关卡场景
            PlayerPrefs.SetInt("PlayTimes", 1); 
        } else {
            NormalSingleton<SceneMgr>.Instance.LoadNextScene("关卡选择");//进入关卡场景
        }
        // For example, a GamePlayTimes of 4 read in Start is saved here as 5.
        _playTimes++;
        PlayerPrefs.SetInt("GamePlayTimes",_playTimes);
    }

    /// <summary>
    /// Called by the spawner right after instantiation, before Start runs. It assigns the given
    /// color to every image in imgs.
    /// </summary>
    public void SetColor(Color color) {
        foreach (var img in imgs)
        {
            img.color = color;
        }
    }
    public void SetBtnColor(Color color) {
        _btnSkip.gameObject.GetComponent<Image>().color = color;
    }
}
