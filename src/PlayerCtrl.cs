/*
 * Plays the player's DragonBones animations by name. PlayerAnim keys Idle, Ready and Shot pick
 * Idle, YuBei and JumpShot, each with the suffix from SetPlayAnimAdd; suffix "2" gives
 * "JumpShot2". Idle loops, the others play once, and a finished jump shot returns to looping Idle.
 */
using UnityEngine;
using DragonBones;

public class PlayerCtrl : MonoBehaviour
{
    private string _animAdd;
    private UnityArmatureComponent _bone;

    void Awake()
    {
        MessageCenter.AddMsgListener("PlayerAnim", OnPlayerAnim);
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("PlayerAnim", OnPlayerAnim);
    }

    void Start()
    {
        _bone = GetComponent<UnityArmatureComponent>();
        _bone.AddDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);
        // The suffix must be set already; BasketBallMgr sets it in Awake, which runs before this
        // Start.
        _bone.animation.Play("Idle" + _animAdd, -1);
    }

    public void SetPlayAnimAdd(string animAdd)
    {
        _animAdd = animAdd;
    }
    
    private void OnPlayerAnim(MessageEntity me)
    {
        if (me.Key == "Idle")
        {
            _bone.animation.Play("Idle" + _animAdd, -1);
        }
        else if (me.Key == "Ready")
        {
            _bone.animation.Play("YuBei" + _animAdd, 1);
        }
        else if (me.Key == "Shot")
        {
            _bone.animation.Play("JumpShot" + _animAdd, 1);
        }
    }

    /// <summary>
    /// 骨骼动画播放完毕监听
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eo"></param>
    private void OnBoneAnimFinish(string type, EventObject eo)
    {
        // Only the end of a jump shot switches back to Idle; other finished animations are left as
        // they are.
        if (eo.animationState.name == "JumpShot" + _animAdd)
        {
            _bone.animation.Play("Idle" + _animAdd, -1);
        }
    }
}
