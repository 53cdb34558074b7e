/*
 * A persistent exit dialog. Awake keeps the first instance across scenes and destroys any
 * duplicates. Pressing Escape outside "SceneLoading" calls Show. If the dialog is not already
 * open, Show sets the canvas resolution for the current orientation, localizes the images, freezes
 * time, plays a sound, opens the dialog and picks a random promoted game to display. The Go button
 * opens that game's package through UI_More, using the _index chosen by the most recent Show.
 * Close restores time, and ExitGame quits the application.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_ExitGame : Singleton<UI_ExitGame>
{
    /// <summary>
    /// UI
    /// </summary>
    public GameObject objExitUI;
    [SerializeField]
    Image[] _imgs;
    List<SpreadUINode> _spreadUIList;
    public List<SpreadUINode> SpreadUIList
    {
        get
        {
            if (_spreadUIList == null)
            {
                // The configured list is fetched once, then cached.
                _spreadUIList = Singleton<UIMoreGameConfig>.Instance.SpreadUIList;
            }
            return _spreadUIList;
        }
    }
    [SerializeField]
    Image _gameIcon;
    [SerializeField]
    Button _btnGo;

    UI_More _uiMore;
    int _index;
    private void Awake()
    {
        // A copy brought in by a later scene load is destroyed, so the first instance stays the
        // only one.
        if (Singleton<UI_ExitGame>.Instance.gameObject != gameObject)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        // _uiMore is assigned nowhere else, so Start adds a UI_More component to this object.
        if (_uiMore == null)
        {
            _uiMore = gameObject.AddComponent<UI_More>();
        }
        _btnGo.onClick.AddListener(() =>
        {
            // Reads _index at click time, so the button always opens the game whose icon is
            // currently shown.
            _uiMore.GoToApp(SpreadUIList[_index].Packname);
        });
    }

    void SetGameIcon()
    {
        // The integer overload excludes the maximum. With 4 entries, _index is 0 to 3.
        _index = UnityEngine.Random.Range(0, SpreadUIList.Count);
        // Icons are loaded from Resources under "Sprite/" using the entry's Sprite name.
        _gameIcon.sprite = Resources.Load<Sprite>("Sprite/" + SpreadUIList[_index].Sprite);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name != "SceneLoading")
                Show();
        }

    }

    void SetImg()
    {
        for (int i = 0; i < _imgs.Length; i++)
        {
            _imgs[i].sprite = LanguageLocalization.GetImg(_imgs[i].gameObject.name);
            _imgs[i].SetNativeSize();
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        // Pressing Escape while the dialog is open does nothing, so the icon does not change and
        // time is not frozen again.
        if (objExitUI.activeSelf)
        {
            return;
        }
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        }
        else
        {
            GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 2340);
        }
        SetImg();
        Time.timeScale = 0;
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        objExitUI.SetActive(true);
        SetGameIcon();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        Time.timeScale = 1;
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        objExitUI.SetActive(false);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
