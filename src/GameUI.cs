/*
 * Pause-menu controller. Start makes sure an EventSystem exists and loads a localized image. Pause
 * freezes time, shows the objUI panel and hides the pause button, and Continue reverses this.
 * Replay reloads the active scene, and Return loads a named scene through SceneMgr. Every action
 * plays the button sound and sets timeScale back to 1 before it leaves the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameUI : Singleton<GameUI>
{
    /// <summary>
    /// UI边框
    /// </summary>
    public GameObject objUI;
    /// <summary>
    /// 暂停按钮
    /// </summary>
    public GameObject objPauseButton;
    [SerializeField]
    Image _img;

    void Start()
    {
        // Without an EventSystem in the scene, the UI buttons would receive no input, so one is
        // created on demand.
        if (UnityEngine.EventSystems.EventSystem.current == null)
        {
            GameObject obj = new GameObject("EventSystem");
            obj.AddComponent<UnityEngine.EventSystems.EventSystem>();
            obj.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
        }
        SetImg();
    }

    void SetImg()
    {
        // The sprite is looked up by the GameObject's name, so renaming the object changes which
        // localized image is used.
        _img.sprite = LanguageLocalization.GetImg(_img.gameObject.name);
        _img.SetNativeSize();
    }
    public void Pause()
    {
        // Only LandscapeLeft gets the 1920x1080 reference. Every other orientation, LandscapeRight
        // included, gets the portrait 1080x2340.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        }
        else
        {
            GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 2340);
        }
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        //进入暂停，时间静止
        Time.timeScale = 0;
        objUI.SetActive(true);
        objPauseButton.SetActive(false);
    }
    /// <summary>
    /// 继续游戏
    /// </summary>
    public  void  Continue()
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        Time.timeScale = 1;
        objUI.SetActive(false);
        objPauseButton.SetActive(true);
    }
    /// <summary>
    /// 重新游戏
    /// </summary>
    public void Replay()
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        // Time.timeScale is not reset by a scene load, so it has to be restored here. Otherwise
        // the reloaded level would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        objUI.SetActive(false);
        // Stops the coroutines running on the WaitToDoSomething instance, so delayed actions from
        // the previous play do not fire in the reloaded scene.
        Singleton<WaitToDoSomething>.Instance.StopAllCoroutines();
    }
    /// <summary>
    /// 返回大厅
    /// </summary>
    public void Return(string sceneName)
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        Time.timeScale = 1;
        NormalSingleton<SceneMgr>.Instance.LoadNextScene(sceneName);
        objUI.SetActive(false);
    }
}
