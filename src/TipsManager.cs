using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 提示标记：挂在目标物体下作为第一个子物体
/// </summary>
public class TipsManager : Singleton<TipsManager>
{
    private readonly List<GameObject> _tips = new List<GameObject>();

    /// <summary>
    /// 在 target 上显示提示，type 选择标记图片（Sprite/Tips + type）
    /// </summary>
    public void Show(Transform target, int type)
    {
        GameObject tip = CreateTip(type);
        tip.transform.SetParent(target, false);
        tip.transform.SetSiblingIndex(0);
    }

    /// <summary>
    /// 在 target 上显示提示，偏移 dir，旋转 angle 度
    /// </summary>
    public void Show(Transform target, Vector3 dir, int angle)
    {
        GameObject tip = CreateTip(1);
        tip.transform.SetParent(target, false);
        tip.transform.SetSiblingIndex(0);
        tip.transform.position = target.position + dir;
        tip.transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    /// <summary>
    /// 清除所有提示
    /// </summary>
    public void Clear()
    {
        foreach (GameObject tip in _tips)
        {
            if (tip != null)
            {
                Destroy(tip);
            }
        }
        _tips.Clear();
    }

    /// <summary>
    /// 关闭一个提示
    /// </summary>
    public void Close(GameObject tip)
    {
        _tips.Remove(tip);
        if (tip != null)
        {
            Destroy(tip);
        }
    }

    GameObject CreateTip(int type)
    {
        GameObject tip = new GameObject("Tips");
        tip.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Tips" + type);
        // Markers left by an earlier scene are gone (destroyed with their targets).
        _tips.RemoveAll(t => t == null);
        _tips.Add(tip);
        return tip;
    }
}
