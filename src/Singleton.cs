using UnityEngine;

/// <summary>
/// 组件单例基类：Instance 返回场景中存活的那一个，没有时新建一个以类型命名的物体挂上它。
/// 在第一个实例自己的 Awake 里也能取到（AudioManager 等用它剔除重复的副本）。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a scene load drops it here.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            if (_instance == null)
            {
                // Added while inactive so that Awake, run on activation, already finds _instance.
                GameObject go = new GameObject(typeof(T).Name);
                go.SetActive(false);
                _instance = go.AddComponent<T>();
                go.SetActive(true);
            }
            return _instance;
        }
    }
}
