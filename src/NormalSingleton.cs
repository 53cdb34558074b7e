/// <summary>
/// 普通类单例：第一次访问时创建。
/// </summary>
public class NormalSingleton<T> where T : new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // The first read of Instance creates it, and every later read returns that same
            // object.
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
