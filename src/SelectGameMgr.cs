/*
 * Pairs each child Button with the armature at the same index, greys all buttons but the first and
 * animates its Idle. Clicking a button highlights it, scrolls _rectTrans to that entry, plays its
 * Idle and stores the button's name. Either confirm button then loads the stored scene, "整理房间入口"
 * until a selection is made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using DG.Tweening;

public class SelectGameMgr : MonoBehaviour {

    [SerializeField]
    private RectTransform _rectTrans;
    [SerializeField]
    private Button _btnConfirm;
    [SerializeField]
    private Button _btnConfirm2;

    private Button[] _btns;
    private UnityArmatureComponent[] _bones;

    private Dictionary<Button, UnityArmatureComponent> _dicBones = new Dictionary<Button, UnityArmatureComponent>();
    private Dictionary<Button, float> _dicPos = new Dictionary<Button, float>();

    private string _sceneName;

    void Start()
    {
        _btns = GetComponentsInChildren<Button>();
        _bones = GetComponentsInChildren<UnityArmatureComponent>();

        // The loop bound is the armature count, so at least that many buttons must exist, and any
        // buttons beyond it are not wired.
        for (int i = 0; i < _bones.Length; i++)
        {
            _btns[i].gameObject.GetComponent<Image>().color = Color.grey;
            EventTriggerListener.Get(_btns[i].gameObject).onClick = OnBtnClick;
            _dicBones.Add(_btns[i], _bones[i]);
            // Each entry is 655 units apart; the third button (i = 2) scrolls to y = 1310.
            _dicPos.Add(_btns[i], i * 655);
        }

        _btns[0].gameObject.GetComponent<Image>().color = Color.white;
        _bones[0].animation.Play("Idle", -1);


        _sceneName = "整理房间入口";
        _btnConfirm.onClick.AddListener(OnBtnConfirmClick);
        _btnConfirm2.onClick.AddListener(OnBtnConfirmClick);
    }

    private void OnBtnConfirmClick()
    {
        Debug.Log("关卡按钮音效");
        Singleton<AudioManager>.Instance.PlayEffect("按钮3", false);
        NormalSingleton<SceneMgr>.Instance.LoadNextScene(_sceneName);
    }

    void OnBtnClick(GameObject go)
    {
        Debug.Log("关卡按钮音效");
        Singleton<AudioManager>.Instance.PlayEffect("按钮3", false);

        // Every armature is stopped and every button greyed, so only the clicked one ends up white
        // and animating.
        foreach (var item in _dicBones.Keys)
        {
            item.gameObject.GetComponent<Image>().color = Color.grey;
            go.GetComponent<Image>().color = Color.white;
            _dicBones[item].animation.Stop();

            if (go.GetComponent<Button>() == item)
            {
                _rectTrans.DOAnchorPosY(_dicPos[item], 1);
                _dicBones[item].animation.Play("Idle", -1);
            }
        }

        // The clicked object's name doubles as the target scene, so button names must match scene
        // names.
        _sceneName = go.name;
    }
}
