/*
 * An Android bridge for native ads. Each call fetches the current Unity activity through
 * UnityPlayer.currentActivity and calls a Java method on it by name. LoadNShow stores the delay
 * flag, loads an ad and schedules Invoke_ShowNativeAd, which shows the ad at most once per 60
 * seconds. Setting isShowNative to false blocks showing but not loading or hiding. Like the exit
 * dialog, only the first instance survives scene loads.
 */
using UnityEngine;
using System;

public class UI_ShowAd : Singleton<UI_ShowAd>
{

    
    public bool isVideoAd;
    AndroidJavaObject ajc;
    /// <summary>
    /// Stays at DateTime.MinValue until the first ad is shown.
    /// </summary>
    DateTime lastTimeInterval;
    string strDateTime = "2019-10-16 18:00:00";


    public bool isShowNative = true;
    public bool isShowInterstitial = true;

    public bool NextAdDelay;

    private void Awake()
    {
        if (Singleton<UI_ShowAd>.Instance.gameObject != gameObject)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// 隐藏native
    /// </summary>
    public void HideNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("HideAllAds");
    }
    /// <summary>
    /// 加载native
    /// </summary>
    private void LoadNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("LoadMyNativeAd");
    }
    private void ShowNative()
    {
        if (!isShowNative)
        {
            Debug.Log("已禁止广告");
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("ShowMyNativeAd");
    }
    /// <summary>
    /// 打开native界面广告方法－带时间间隔的
    /// </summary>
    /// <param name="seconds">秒数</param>
    private void ShowNativeInterval(bool isDelay, float seconds)
    {
        if (!isShowNative)
        {
            Debug.Log("已禁止广告");
            return;
        }
        // The first call is never throttled. After a show at time t, a call at t+45s is skipped,
        // and a call at t+61s shows.
        if (lastTimeInterval != DateTime.MinValue)
        {
            if ((DateTime.Now - lastTimeInterval).TotalSeconds <= seconds)
                return;
        }

        Debug.Log("这里弹出广告");
        // When isDelay is set, nothing is shown until the clock has passed the time in
        // strDateTime. A positive Compare result means that time is still ahead.
        if (isDelay)
        {
            DateTime d3 = System.Convert.ToDateTime(strDateTime);
            int result = DateTime.Compare(d3, DateTime.Now);
            if (result > 0)//当前时间小于目标时间
                return;
        }
        Debug.Log("弹插屏");
        ShowNative();
        // The timestamp is updated only after an ad is actually shown, so skipped calls do not
        // restart the 60-second wait.
        lastTimeInterval = DateTime.Now;
    }
    public void LoadNShow(bool nextAdDelay = false)
    {
        NextAdDelay = nextAdDelay;
        LoadNative();
        // Schedules the show through Invoke rather than calling it inline, right after the load
        // request.
        Invoke("Invoke_ShowNativeAd", 0f);
    }
    public void Invoke_ShowNativeAd()
    {
        ShowNativeInterval(NextAdDelay, 60);
    }
}
