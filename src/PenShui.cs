/*
 * The rinse hose works like the cleaner sprayer. Holding and dragging plays water particles and
 * builds the water sprite's alpha over held time. The bubbles are hidden at two seconds, and at
 * four "喷完" with key "水" is queued so the toilet manager moves on to wiping water marks. The hose
 * stays active, so _isFinish guards against sending the message again.
 */
using UnityEngine;

/// <summary>
/// 喷水
/// </summary>
public class PenShui : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer _spriteShui;

    [SerializeField]
    GameObject _bubble;

    [SerializeField]
    ParticleSystem _particle;

    bool _isDrag;

    float _time;

    float _colorA;

    bool _isFinish;

    private void OnMouseDown()
    {
        _isDrag = true;
        Debug.Log("喷水音效");
        Singleton<AudioManager>.Instance.PlayEffect("冲水", true);
        // Pressing also closes the touch hint that was placed above the hose head when rinsing
        // began.
        Singleton<Tips_Touch>.Instance.Close();
    }

    void OnDisable()
    {
        Debug.Log("停止喷水音效");
        Singleton<AudioManager>.Instance.StopEffect("冲水");
    }

    private void OnMouseDrag()
    {
        if (_isDrag)
        {

            _particle.Play();
            _time += Time.deltaTime;
            // Alpha is held seconds over four, so at the two-second bubble cutoff it is 0.5.
            _colorA = _time / 4;
            _spriteShui.color = new Color(255, 255, 255, _colorA);
            if (_time >= 2)
            {
                _bubble.SetActive(false);
            }
            if (_time >= 4)
            {
                _spriteShui.color = Color.white;
                // The finish message is queued once, however long the hose is still held.
                if (_isFinish) { return; }
                _isFinish = true;
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(2,
                   () =>
                   {
                       MessageCenter.DispatchMessage("喷完", new MessageEntity("水"));
                   });
            }
        }
    }

    private void OnMouseUp()
    {
        // Held time is kept across releases, so repeated short presses still reach the thresholds.
        _isDrag = false;
        _particle.Stop();
        Debug.Log("停止喷水音效");
        Singleton<AudioManager>.Instance.StopEffect("冲水");
    }
}
