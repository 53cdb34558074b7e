using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理
/// </summary>
public class SceneMgr
{
    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="sceneName">场景名</param>
    public void LoadNextScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
