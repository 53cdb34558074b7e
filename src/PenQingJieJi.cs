/*
 * Handles a spray bottle that sprays while dragged after a press. It plays particles and raises
 * _qingJieYeStatic's alpha as time/3. After three seconds of drag in total, it swaps in
 * _qingJieYe, deactivates itself and sends "喷完清洁剂" two seconds later, which CaBoLi listens for.
 * Releasing the bottle stops the particles and the sound.
 */
using DG.Tweening;
using UnityEngine;

public class PenQingJieJi : MoveItemBase
{
    [SerializeField] private SpriteRenderer _qingJieYeStatic;
    [SerializeField] private GameObject _qingJieYe;
    [SerializeField] private ParticleSystem _particle;
    private bool _isDrag;
    /// <summary>
    /// Drag time is not reset on release, so the three seconds can be split across drags, for
    /// example 1.5 plus 1.5.
    /// </summary>
    private float _time;
    private float _colorA;

    private void OnMouseDown()
    {
        _isDrag = true;
        Debug.Log("播放玻璃水音效");
        //音频
        Singleton<AudioManager>.Instance.PlayEffect("喷雾调整前");
    }

    private void OnDisable()
    {
        Debug.Log("停止玻璃水音效");
        //音频
        Singleton<AudioManager>.Instance.StopEffect("喷雾调整前");
    }

    protected override void OnMouseDrag()
    {
        base.OnMouseDrag();
        if (_isDrag)
        {
            // Play is called on every drag frame while held.
            _particle.Play();
            _time += Time.deltaTime;
            // For example, _time 1.5 gives alpha 0.5.
            _colorA = _time / 3;
            _qingJieYeStatic.color = new Color(255, 255, 255, _colorA);
            if (_time >= 3)
            {
                _qingJieYeStatic.color = Color.white;
                _qingJieYeStatic.gameObject.SetActive(false);
                _qingJieYe.SetActive(true);
                // Deactivating the object runs OnDisable, which stops the spray sound.
                gameObject.SetActive(false);
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(2, () =>
                {
                    MessageCenter.DispatchMessage("喷完清洁剂");                
                });
            }
        }
    }

    protected override void OnMouseUp()
    {
        _isDrag = false;
        _particle.Stop();
        Debug.Log("停止玻璃水音效");
        //音频
        Singleton<AudioManager>.Instance.StopEffect("喷雾调整前");
    }
}
