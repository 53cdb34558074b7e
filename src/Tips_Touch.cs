using UnityEngine;

/// <summary>
/// 点击提示：在某处显示一个点击提示，Close 隐藏
/// </summary>
public class Tips_Touch : Singleton<Tips_Touch>
{
    /// <summary>
    /// 提示物体，未设置时建一个带 SpriteRenderer 的子物体
    /// </summary>
    [SerializeField]
    private GameObject _objTouch;

    /// <summary>
    /// 在 position 显示点击提示
    /// </summary>
    public void ShowClick(Vector3 position)
    {
        if (_objTouch == null)
        {
            _objTouch = new GameObject("Touch");
            _objTouch.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Touch");
            _objTouch.transform.SetParent(transform, false);
        }
        _objTouch.transform.position = position;
        _objTouch.SetActive(true);
    }

    /// <summary>
    /// 隐藏点击提示
    /// </summary>
    public void Close()
    {
        if (_objTouch != null)
        {
            _objTouch.SetActive(false);
        }
    }
}
