/*
 * Plays Idle, and on a left click whose 2D raycast hits an object named Head or Body, plays
 * Explain or Laugh once with its matching effect. _isPlaying blocks further clicks until the
 * armature's COMPLETE event returns it to Idle.
 */
using UnityEngine;
using DragonBones;

public class DaBaoAnimCtrl : MonoBehaviour {

    private UnityArmatureComponent _bone;
    private bool _isPlaying = false;

    void Start()
    {
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.animation.Play("Idle", -1);
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            if (_isPlaying)
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

            if (hit)
            {
                if (hit.collider.gameObject.name == "Head" || hit.collider.gameObject.name == "Body")
                {
                    _isPlaying = true;
                    // Both clips are stopped first, so a sound left over from an earlier click
                    // never overlaps the new one.
                    Singleton<AudioManager>.Instance.StopEffect("大宝笑声");
                    Singleton<AudioManager>.Instance.StopEffect("点击场景");
                    // The listener is added on each click and removed in OnBoneAnimFinish, so it
                    // fires once per one-shot play.
                    _bone.AddDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);
                }

                if (hit.collider.gameObject.name == "Head")
                {
                    _bone.animation.Play("Explain", 1);
                    Singleton<AudioManager>.Instance.PlayEffect("点击场景");

                }
                else if(hit.collider.gameObject.name == "Body")
                {
                    _bone.animation.Play("Laugh", 1);
                    Singleton<AudioManager>.Instance.PlayEffect("大宝笑声");

                }
            }
        }
    }

    void OnBoneAnimFinish(string type, EventObject eventObject)
    {
        _bone.RemoveDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);
        _bone.animation.Play("Idle", -1);
        _isPlaying = false;
    }
}
