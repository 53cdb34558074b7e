/*
 * A level-select button. LevelIndex is 1-based, and _index is the 0-based key for the saved stars
 * and for PlayerPrefs "PFLevelBtn"+_index. A stored 2 marks a newly unlocked level: the button
 * plays "Unlock"+stars once and is promoted to 3. A stored 3 plays "Static"+stars. Any other value
 * leaves the button as it is.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 物理消消乐关卡管理
/// </summary>
public class PFLevelBtn : MonoBehaviour
{
    //关卡号
    public int LevelIndex;

    int _index;
    //星级
    int _star;
    UnityArmatureComponent _btnDB;
    Button _btn;

    private void Awake()
    {
    }

    void Start()
    {
        // For example, LevelIndex 3 gives _index 2, star entry 2 and key "PFLevelBtn2".
        _index = LevelIndex - 1;
        _star = Singleton<PFJsonConfig>.Instance.LoadJson().PFDatas[_index].Star;
        _btn = GetComponent<Button>();
        _btn.onClick.AddListener(() =>
        {
            // The chosen level is passed to the next scene through PlayerPrefs.
            PlayerPrefs.SetInt("PFLevelIndex", _index);
            NormalSingleton<SceneMgr>.Instance.LoadNextScene("物理消消乐");
        });
        _btnDB = transform.GetComponentInChildren<UnityArmatureComponent>();
        // Shows the frame of slot "0" that matches the level number.
        _btnDB.armature.GetSlot("0").displayIndex = LevelIndex;
        if (PlayerPrefs.GetInt("PFLevelBtn" + _index) == 2)
        {
            PlayerPrefs.SetInt("PFLevelBtn" + _index, 3);
            _btn.interactable = true;
            _btnDB.animation.Play("Unlock" + _star, 1);
        }
        else if (PlayerPrefs.GetInt("PFLevelBtn" + _index) == 3)
        {
            _btn.interactable = true;
            _btnDB.animation.Play("Static" + _star, 1);
        }
        _btnDB.AddDBEventListener(EventObject.COMPLETE, OnIdle);
    }

    void OnIdle(string type, EventObject eventObject)
    {
        // Whenever an animation completes on an unlocked button, the static animation for its star
        // count is played again.
        if (PlayerPrefs.GetInt("PFLevelBtn" + _index) >= 2)
        {
            _btnDB.animation.Play("Static" + _star);
        }
    }
}
