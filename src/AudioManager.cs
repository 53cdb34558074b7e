/*
 * Plays looping background music, sound effects and voices loaded from Resources, caching each
 * loaded clip by the name it was requested under. A single BGM object is reused for every track.
 * Effects and voices each have a pool of GameObjects with AudioSources, and an inactive object is
 * free for reuse. A coroutine deactivates a one-shot sound's object once the clip's length has
 * passed. Mute state per channel lives in booleans and in PlayerPrefs volume keys, and every play
 * reads its volume from PlayerPrefs, so a muted channel stays silent for sounds started later too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全局音效管理器
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    #region 静音与音量
    /// <summary>
    /// Created by the first PlayBGM call and reused for every later track; it stays null until
    /// then, which the mute and recover methods check.
    /// </summary>
    private GameObject objBGM;  //BGM音源
    //音效静音相关
    private bool muteBGM;
    private bool muteEffect;
    private bool muteVoice;
    /// <summary>
    /// Public, so it is set from outside this class; when true, Awake and OnClickVoice force the
    /// voice channel muted.
    /// </summary>
    public bool muteVoiceForever;//语音永久静音
    //默认音量
    float defaultBGMVolume = 0.4f;
    float defaultEffectVolume = 1f;
    float defaultVoiceVolume = 1f;
    #endregion

    /// <summary>
    /// One dictionary serves all three channels and is keyed only by the requested name, so a name
    /// cached by one Play method is reused by the others without loading from their folders.
    /// </summary>
    Dictionary<string, AudioClip> dicAudio = new Dictionary<string, AudioClip>();//音效字典
    /// <summary>
    /// Entries are never removed; an inactive object counts as free and is reused by PlayEffect.
    /// </summary>
    List<AudioData> listEffectPool = new List<AudioData>();//音效池
    List<AudioData> listVoicePool = new List<AudioData>();//语音池
    /// <summary>
    /// Maps a pooled object to the coroutine that will deactivate it; each play overwrites the
    /// entry, so only the latest pending deactivation can be stopped.
    /// </summary>
    Dictionary<GameObject, Coroutine> dicInitCoroutine = new Dictionary<GameObject, Coroutine>();//音源待回收的协程


    private void Awake()
    {
        //判断是否为单例对象
        if (Singleton<AudioManager>.Instance.gameObject != this.gameObject)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);//保证生命周期
        //初始化静音开关及音量大小
        if (!PlayerPrefs.HasKey("BGMVolume"))
        {
            PlayerPrefs.SetFloat("BGMVolume", defaultBGMVolume);
        }
        // Mute is inferred from the stored value: after MuteBGM stores 0, 0 != 0.4 gives true, and
        // any stored value other than 0.4 counts as muted.
        muteBGM = PlayerPrefs.GetFloat("BGMVolume") != defaultBGMVolume;
        if (!PlayerPrefs.HasKey("EffectVolume"))
        {
            PlayerPrefs.SetFloat("EffectVolume", defaultEffectVolume);
        }
        muteEffect = PlayerPrefs.GetFloat("EffectVolume") != defaultEffectVolume;
        if (!PlayerPrefs.HasKey("VoiceVolume"))
        {
            PlayerPrefs.SetFloat("VoiceVolume", defaultVoiceVolume);
        }
        muteVoice = PlayerPrefs.GetFloat("VoiceVolume") != defaultVoiceVolume;

        // Runs after the flags are read, so the forced mute also writes 0 to VoiceVolume; if
        // voices were already stored as muted, MuteVoice returns at once.
        if (muteVoiceForever)
        {
            MuteVoice();
        }
    }

    public bool IsMuteBGM()
    {
        return muteBGM;
    }

    public bool IsMuteEffect()
    {
        return muteEffect;
    }

    public bool IsMuteVoice()
    {
        return muteVoice;
    }

    public void OnClickBGM()
    {
        if (muteBGM)
        {
            RecoverBGM();
        }
        else
        {
            MuteBGM();
        }
    }

    /// <summary>
    /// 关闭/打开 音效
    /// </summary>
    public void OnClickEffect()
    {
        if (muteEffect)
        {
            RecoverEffect();
        }
        else
        {
            MuteEffect();
        }
    }

    /// <summary>
    /// 关闭/打开 语音
    /// </summary>
    public void OnClickVoice()
    {
        if (muteVoice)
        {
            RecoverVoice();
        }
        else
        {
            MuteVoice();
        }

        // Applied after the toggle, so with the permanent flag set, a click that would unmute
        // voices mutes them again and stores 0.
        if (muteVoiceForever)
        {
            MuteVoice();
        }
    }

    /// <summary>
    /// 关闭背景音乐
    /// </summary>
    public void MuteBGM()
    {
        if (muteBGM)
        {
            return;
        }
        muteBGM = true;
        if (objBGM != null)
        {
            objBGM.GetComponent<AudioSource>().volume = 0;
        }
        // Only the current BGM source is silenced directly; storing 0 makes PlayBGM start later
        // tracks at zero volume as well.
        PlayerPrefs.SetFloat("BGMVolume", 0);
    }
    /// <summary>
    /// 关闭音效
    /// </summary>
    public void MuteEffect()
    {
        if (muteEffect)
        {
            return;
        }
        muteEffect = true;
        // Only pooled sources are changed here; sounds started later pick up the 0 from
        // PlayerPrefs.
        foreach (AudioData item in listEffectPool)
        {
            item.audio.volume = 0;
        }
        PlayerPrefs.SetFloat("EffectVolume", 0);
    }
    /// <summary>
    /// 关闭语音
    /// </summary>
    public void MuteVoice()
    {
        if (muteVoice)
        {
            return;
        }
        muteVoice = true;
        foreach (AudioData item in listVoicePool)
        {
            item.audio.volume = 0;
        }
        PlayerPrefs.SetFloat("VoiceVolume", 0);
    }

    /// <summary>
    /// 恢复BGM音量
    /// </summary>
    public void RecoverBGM()
    {
        // Unlike the Mute methods there is no early return, so calling it while unmuted just
        // rewrites the default volume.
        muteBGM = false;
        if (objBGM != null)
        {
            objBGM.GetComponent<AudioSource>().volume = defaultBGMVolume;
        }
        PlayerPrefs.SetFloat("BGMVolume", defaultBGMVolume);
    }
    /// <summary>
    /// 回复音效音量
    /// </summary>
    public void RecoverEffect()
    {
        muteEffect = false;
        foreach (AudioData item in listEffectPool)
        {
            item.audio.volume = defaultEffectVolume;
        }
        PlayerPrefs.SetFloat("EffectVolume", defaultEffectVolume);
    }
    /// <summary>
    /// 恢复语音音量
    /// </summary>
    public void RecoverVoice()
    {
        muteVoice = false;
        foreach (AudioData item in listVoicePool)
        {
            item.audio.volume = defaultVoiceVolume;
        }
        PlayerPrefs.SetFloat("VoiceVolume", defaultVoiceVolume);
    }

    /// <summary>
    /// 播放BGM
    /// </summary>
    /// <param name="bgmName">音效文件名</param>
    public AudioSource PlayBGM(string bgmName)
    {
        AudioClip clip = null;
        // On a cache miss it loads Audio/BGM/<name>, caches it and calls itself again, which then
        // takes this branch; a missing file logs and returns null.
        if (dicAudio.TryGetValue(bgmName, out clip))
        {
            if (objBGM == null)
            {
                // Later calls only swap the clip on this one source, so starting a new track
                // replaces the current one.
                objBGM = new GameObject();
                objBGM.AddComponent<AudioSource>();
            }
            objBGM.name = bgmName;
            AudioSource sourceBGM = objBGM.GetComponent<AudioSource>();
            sourceBGM.clip = clip;
            sourceBGM.loop = true;
            sourceBGM.playOnAwake = false;
            // Reads the stored value rather than the default, so a muted channel starts at 0.
            sourceBGM.volume = PlayerPrefs.GetFloat("BGMVolume");
            sourceBGM.Play();
            DontDestroyOnLoad(objBGM);
            Debug.Log(clip.name);
            return sourceBGM;
        }
        else
        {
            clip = Resources.Load<AudioClip>("Audio/BGM/" + bgmName);
            if (clip != null)
            {
                dicAudio.Add(bgmName, clip);
                return PlayBGM(bgmName);//再次调用这个音效
            }
            else
            {
                Debug.Log("找不到音频文件" + bgmName);
                return null;
            }
        }
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    public bool StopEffect(string effectName)
    {
        // Only the effect pool is searched. It compares the object's name, which the Play methods
        // set to the clip's name, and stops the first match in pool order whether or not it is
        // still sounding; it returns false when no object has that name.
        foreach (AudioData item in listEffectPool)
        {
            if (item.obj.name == effectName)
            {
                item.audio.Stop();
                item.obj.SetActive(false);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 停止全部的音效 语音
    /// </summary>
    public void StopAllEffectAndVoice()
    {
        // Stopped objects become free for reuse; their pending deactivation coroutines keep
        // running until a later Play call stops them.
        foreach (AudioData item in listEffectPool)
        {
            item.audio.Stop();
            item.obj.SetActive(false);
        }

        foreach (AudioData item in listVoicePool)
        {
            item.audio.Stop();
            item.obj.SetActive(false);
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="effectName">音效文件名</param>
    public AudioSource PlayEffect(string effectName, bool loop = false)
    {
        if (string.IsNullOrEmpty(effectName))
        {
            return null;
        }
        AudioClip clip = null;
        if (dicAudio.TryGetValue(effectName, out clip))
        {
            Debug.Log(clip.name);
            foreach (AudioData item in listEffectPool)
            {
                // The first inactive object wins; if none is free, a new one is created below, so
                // the pool grows to the largest number of effects sounding at once.
                if (item.obj.activeSelf == false)
                {
                    // A sound stopped early still has its pending return to the pool, which must not
                    // cut off the new sound.
                    if (dicInitCoroutine.TryGetValue(item.obj, out Coroutine pending)) StopCoroutine(pending);
                    item.obj.SetActive(true);
                    item.obj.name = clip.name;
                    item.audio.clip = clip;
                    item.audio.playOnAwake = false;
                    item.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
                    item.audio.loop = loop;
                    item.audio.Play();
                    // Looping effects get no deactivation coroutine and keep their object until
                    // StopEffect or StopAllEffectAndVoice deactivates it; a 2.5-second one-shot
                    // clip frees its object 2.5 seconds after it starts.
                    if (!loop)
                    {
                        dicInitCoroutine[item.obj] = StartCoroutine(InitEffectAudio(clip.length, item));
                    }
                    return item.audio;
                }
            }
            // New objects are named after the clip as well, so StopEffect can find them.
            AudioData data = new AudioData();
            data.obj = new GameObject(clip.name);
            data.audio = data.obj.AddComponent<AudioSource>();
            data.audio.clip = clip;
            data.audio.playOnAwake = false;
            data.audio.loop = loop;
            data.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
            data.audio.Play();
            listEffectPool.Add(data);
            if (!loop)
            {
                dicInitCoroutine[data.obj] = StartCoroutine(InitEffectAudio(clip.length, data));
            }
            // Pool objects survive scene loads along with the manager, so the references kept in
            // the pool are not lost when a scene unloads.
            DontDestroyOnLoad(data.obj);
            return data.audio;
        }
        else
        {
            clip = Resources.Load<AudioClip>("Audio/Effect/" + effectName);
            if (clip != null)
            {
                dicAudio.Add(effectName, clip);
                return PlayEffect(effectName, loop);//再次调用这个音效
            }
            else
            {
                Debug.Log("找不到音频文件" + effectName);
            }
        }
        return null;
    }

    /// <summary>
    /// 播放语音
    /// </summary>
    /// <param name="voiceName">语音文件名</param>
    public AudioSource PlayVoice(string voiceName)
    {
        // Uses the same pooling as PlayEffect, but on the voice pool and the Audio/Voice folder,
        // and every voice is one-shot, so each one gets a deactivation coroutine.
        AudioClip clip = null;
        if (dicAudio.TryGetValue(voiceName, out clip))
        {
            Debug.Log(clip.name);
            foreach (AudioData item in listVoicePool)
            {
                if (item.obj.activeSelf == false)
                {
                    // A sound stopped early still has its pending return to the pool, which must not
                    // cut off the new sound.
                    if (dicInitCoroutine.TryGetValue(item.obj, out Coroutine pending)) StopCoroutine(pending);
                    item.obj.SetActive(true);
                    item.obj.name = clip.name;
                    item.audio.clip = clip;
                    item.audio.playOnAwake = false;
                    item.audio.volume = PlayerPrefs.GetFloat("VoiceVolume");
                    item.audio.loop = false;
                    item.audio.Play();
                    dicInitCoroutine[item.obj] = StartCoroutine(InitEffectAudio(clip.length, item));
                    return item.audio;
                }
            }
            AudioData data = new AudioData();
            data.obj = new GameObject(clip.name);
            data.audio = data.obj.AddComponent<AudioSource>();
            data.audio.clip = clip;
            data.audio.playOnAwake = false;
            data.audio.loop = false;
            data.audio.volume = PlayerPrefs.GetFloat("VoiceVolume");
            data.audio.Play();
            listVoicePool.Add(data);
            dicInitCoroutine[data.obj] = StartCoroutine(InitEffectAudio(clip.length, data));
            DontDestroyOnLoad(data.obj);
            return data.audio;
        }
        else
        {
            clip = Resources.Load<AudioClip>("Audio/Voice/" + voiceName);
            if (clip != null)
            {
                dicAudio.Add(voiceName, clip);
                return PlayVoice(voiceName);//再次调用这个语音
            }
            else
            {
                Debug.Log("找不到音频文件" + voiceName);
            }
        }
        return null;
    }

    /// <summary>
    /// 使音效初始化
    /// </summary>
    IEnumerator InitEffectAudio(float seconds, AudioData effectAudio)
    {
        // WaitForSeconds runs on scaled time, so a changed Time.timeScale moves the moment the
        // object is freed away from the clip's end.
        yield return new WaitForSeconds(seconds);
        // The object is only deactivated, not destroyed, which marks it free for the next Play
        // call.
        effectAudio.obj.SetActive(false);
    }

    /// <summary>
    /// 音效数据结构
    /// </summary>
    public struct AudioData
    {
        /// <summary>
        /// AudioData is a struct of references, so copies held in the pool list and in the
        /// coroutine point to the same GameObject and AudioSource.
        /// </summary>
        public GameObject obj;//音源游戏物体
        public AudioSource audio;//音源组件
    }
}
