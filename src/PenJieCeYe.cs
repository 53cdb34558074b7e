/*
 * Sprays toilet cleaner while the sprayer is held and dragged. Particles play and the cleaner
 * sprite's alpha grows with held time until four seconds in total. The sprayer then disables
 * itself, and "喷完" with key "洁厕剂" is sent two seconds later. _time is never reset, so separate
 * presses add up.
 */
using UnityEngine;

/// <summary>
/// 喷洁厕液
/// </summary>
public class PenJieCeYe : MoveItemBase
{
    [SerializeField]
    SpriteRenderer _jieCeYe;

    [SerializeField]
    ParticleSystem _particle;

    bool _isDrag;

    float _time;

    float _colorA;

    void OnMouseDown()
    {
        _isDrag = true;
        Debug.Log("洁厕液音效");
        Singleton<AudioManager>.Instance.PlayEffect("喷雾调整前", true);
    }

    void OnDisable()
    {
        Debug.Log("停止洁厕液音效");
        Singleton<AudioManager>.Instance.StopEffect("喷雾调整前");
    }

    protected override void OnMouseDrag()
    {
        base.OnMouseDrag();
        if (_isDrag)
        {
            _particle.Play();
            _time += Time.deltaTime;
            // Alpha is held seconds over four; for example, 1.5 s gives 0.375.
            _colorA = _time / 4;
            _jieCeYe.color = new Color(255, 255, 255, _colorA);
            if (_time >= 4)
            {
                _jieCeYe.color = Color.white;
                // Disabling the object runs OnDisable, which stops the looping spray sound, and
                // ends mouse callbacks so the message is queued once.
                this.gameObject.SetActive(false);
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(2,
                   () =>
                   {
                       MessageCenter.DispatchMessage("喷完", new MessageEntity("洁厕剂"));
                   });
            }
        }
    }

    protected override void OnMouseUp()
    {
        // Releasing stops the particles and the looping sound but keeps _time, so the next press
        // continues from it.
        _isDrag = false;
        _particle.Stop();

        Debug.Log("停止洁厕液音效");
        Singleton<AudioManager>.Instance.StopEffect("喷雾调整前");
    }
}
