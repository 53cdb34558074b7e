/*
 * Drives the toilet-cleaning level as a chain of message handlers registered in Awake and removed
 * in OnDestroy. "NEXT_STEP" swaps the first stage for the scrubbing stage. "喷完" with key "洁厕剂"
 * reveals the dirt-removal stage, while any other key moves on to wiping water marks. "完成刷厕所"
 * opens the rinsing stage with a finer physics step, and "完成擦水渍" ends the level.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 厕所管理器
/// </summary>
public class CeSuoMgr : MonoBehaviour
{
    [SerializeField]
    GameObject _tongCeSuoObj;

    [SerializeField]
    GameObject _shuaCeSuoObj;

    [SerializeField]
    GameObject _staticJieCeYe;

    [SerializeField]
    GameObject _quChuWuZiObj;

    [SerializeField]
    GameObject _ChongCeSuoObj;

    [SerializeField]
    GameObject _ShuiGuanObj;

    [SerializeField]
    GameObject _staticShuiZhu;

    [SerializeField]
    GameObject _CaShuiZiObj;

    private void Awake()
    {
        MessageCenter.AddMsgListener("NEXT_STEP", OnNextStep);
        MessageCenter.AddMsgListener("喷完", OnPenWan);
        MessageCenter.AddMsgListener("完成刷厕所", OnFinishSCS);
        MessageCenter.AddMsgListener("完成擦水渍", OnFinishCSZ);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("NEXT_STEP", OnNextStep);
        MessageCenter.RemoveMsgListener("喷完", OnPenWan);
        MessageCenter.RemoveMsgListener("完成刷厕所", OnFinishSCS);
        MessageCenter.RemoveMsgListener("完成擦水渍", OnFinishCSZ);
        Time.fixedDeltaTime = 0.02f;
    }


    /// <summary>
    /// 进入下一步
    /// </summary>
    /// <param name="msgEntity"></param>
    void OnNextStep(MessageEntity msgEntity)
    {
        // The stage swap happens four seconds after the message arrives, not at once.
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(4,
            () =>
            {
                _tongCeSuoObj.SetActive(false);
                _shuaCeSuoObj.SetActive(true);
            });
    }


    /// <summary>
    /// 喷完
    /// </summary>
    /// <param name="msgEntity"></param>
    void OnPenWan(MessageEntity msgEntity)
    {
        // Two sprayers send "喷完": the cleaner spray uses key "洁厕剂" and the hose uses "水". Any key
        // other than the cleaner key is treated as the hose finishing.
        if (msgEntity.Key == "洁厕剂")
        {
            _staticJieCeYe.SetActive(false);
            _quChuWuZiObj.SetActive(true);
        }
        else
        {
            // The scrubbing stage is destroyed here rather than hidden, while the hose and water
            // sprite are only deactivated.
            Destroy(_shuaCeSuoObj);
            _ShuiGuanObj.SetActive(false);
            _staticShuiZhu.SetActive(false);
            _CaShuiZiObj.SetActive(true);
        }
    }


    /// <summary>
    /// 完成刷厕所
    /// </summary>
    /// <param name="msgEntity"></param>
    void OnFinishSCS(MessageEntity msgEntity)
    {
        _quChuWuZiObj.SetActive(false);
        _ChongCeSuoObj.SetActive(true);
        // GameObject.Find only returns active objects, so an active object named "水管头" must exist
        // when this runs, or reading .transform throws.
        Transform waterTr = GameObject.Find("水管头").transform;
        // The click hint is placed one world unit above the hose head.
        Singleton<Tips_Touch>.Instance.ShowClick(waterTr.position + Vector3.up);
        // The physics step shortens to 0.005 s (200 steps per second) during rinsing. It is set
        // back to 0.02 s (50 per second) when the level ends or is left.
        Time.fixedDeltaTime = 0.005f;
    }

    /// <summary>
    /// 完成擦水渍
    /// </summary>
    /// <param name="msgEntity"></param>
    void OnFinishCSZ(MessageEntity msgEntity)
    {
        // FINISH_LEVEL goes out immediately, while the physics step reset and the "清洁厕所" end
        // animation follow four seconds later.
        MessageCenter.DispatchMessage("FINISH_LEVEL", null);
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(4,
            () =>
            {
                Time.fixedDeltaTime = 0.02f;
                MessageCenter.DispatchMessage("PLAY_GAMEEND_ANIM", new MessageEntity("清洁厕所", null));
            });

    }
}
