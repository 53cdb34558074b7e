/*
 * Plays the Hit animation on the first collision, then ignores further hits until a NextBall
 * message re-arms it. So each ball triggers it at most once.
 */
using UnityEngine;
using DragonBones;

public class ObjHited : MonoBehaviour
{
    private UnityArmatureComponent _bone;
    private bool _isHit;

    void Awake()
    {
        MessageCenter.AddMsgListener("NextBall", OnNextBall);
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("NextBall", OnNextBall);
    }

    void Start()
    {
        _bone = GetComponent<UnityArmatureComponent>();
    }

    private void OnNextBall(MessageEntity msgEntity)
    {
        _isHit = false;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (!_isHit)
        {
            // A play count of 1 runs the animation a single time.
            _bone.animation.Play("Hit", 1);
            _isHit = true;
        }
    }
}
