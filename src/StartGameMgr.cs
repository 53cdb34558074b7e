/*
 * Finds the child Button on Awake; a click plays the 按钮3 effect and loads the 关卡选择 scene through
 * SceneMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGameMgr : MonoBehaviour {

    private Button _btnStart;

    void Awake()
    {
        _btnStart = GetComponentInChildren<Button>();
    }

    void Start()
    {
        _btnStart.onClick.AddListener(() =>
        {
            Debug.Log("游戏开始按钮声音");
            Singleton<AudioManager>.Instance.PlayEffect("按钮3",false);
            NormalSingleton<SceneMgr>.Instance.LoadNextScene("关卡选择");
        });
    }

}
