using UnityEngine;

/// <summary>
/// 更多游戏：打开应用商店页面
/// </summary>
public class UI_More : MonoBehaviour
{
    /// <summary>
    /// 打开包名为 packname 的应用的商店页面
    /// </summary>
    public void GoToApp(string packname)
    {
        Application.OpenURL("market://details?id=" + packname);
    }
}
