/*
 * Plays AnimName once at 1.5x speed along with AudioNames through VoiceManager. On completion it
 * replays AnimName. The object destroys itself once the animation has completed and VoiceManager
 * reports IsFinishEffect, then resets that flag.
 */
using UnityEngine;
using DragonBones;

public class LevelAnimCtrl : MonoBehaviour {

    private UnityArmatureComponent _bone;
    public string AnimName;
    public string[] AudioNames;

    private bool _isAnimFinish = false;

    void Start()
    {
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.animation.Play(AnimName, 1);
        _bone.animation.timeScale = 1.5f;

        _bone.AddDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);

        VoiceManager.Instance.PlayVoices(AudioNames);
    }

    void Update()
    {
        if (_isAnimFinish && VoiceManager.Instance.IsFinishEffect)
        {
            Destroy(this.gameObject);
            VoiceManager.Instance.IsFinishEffect = false;
        }
    }

    void OnBoneAnimFinish(string type, EventObject eventObject)
    {
        _isAnimFinish = true;
        _bone.animation.Play(AnimName, -1);

    }
}
