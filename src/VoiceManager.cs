/*
 * Plays named voices through AudioManager one after another on a coroutine, waiting out each
 * clip's length. IsFinishEffect lets callers poll whether the whole set has ended, and the single
 * instance survives scene loads.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 语音管理：依次播放一组语音，跨场景存在
/// </summary>
public class VoiceManager : Singleton<VoiceManager>
{
    private bool _isFinishEffect = true;
    private AudioSource _curVoice;

    /// <summary>
    /// 播放中为 false，最后一条播完后为 true
    /// </summary>
    public bool IsFinishEffect
    {
        get { return _isFinishEffect; }
        set { _isFinishEffect = value; }
    }

    private void Awake()
    {
        // Instance returns the first live VoiceManager, so a later copy destroys only this
        // component and leaves its GameObject.
        if (Instance != this)
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 依次播放语音，每条在上一条播完后开始；新的一组取代还未播完的旧的一组
    /// </summary>
    public void PlayVoices(params string[] names)
    {
        // Stopping first keeps two sets from interleaving and cuts off the old voice at once.
        StopDelayCallVoices();
        _isFinishEffect = false;
        StartCoroutine(PlayInTurn(names));
    }

    IEnumerator PlayInTurn(string[] names)
    {
        if (names != null)
        {
            foreach (string voiceName in names)
            {
                _curVoice = Singleton<AudioManager>.Instance.PlayVoice(voiceName);
                // A missing clip counts as length 0 and the next voice follows.
                float length = (_curVoice != null && _curVoice.clip != null) ? _curVoice.clip.length : 0f;
                // The wait runs on scaled time, so a timeScale of 0 holds back the next voice.
                yield return new WaitForSeconds(length);
            }
        }
        _curVoice = null;
        // This is reached only when the set plays to its end; after StopDelayCallVoices the flag
        // stays false until a later set finishes.
        _isFinishEffect = true;
    }

    /// <summary>
    /// 取消还在等待的语音，并停止正在播放的那条
    /// </summary>
    public void StopDelayCallVoices()
    {
        StopAllCoroutines();
        if (_curVoice != null)
        {
            _curVoice.Stop();
            _curVoice = null;
        }
    }
}
