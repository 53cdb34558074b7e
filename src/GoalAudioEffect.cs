/*
 * Plays the goal sound the first time a Ball-tagged collider enters this trigger, and never again
 * for this object.
 */
using UnityEngine;

public class GoalAudioEffect : MonoBehaviour
{
    private bool _isPlay;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Ball" && !_isPlay)
        {
            AudioManager.Instance.PlayEffect("投篮声2");
            _isPlay = true;
        }
    }
}
