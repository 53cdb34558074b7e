/*
 * Holds per-level settings edited in the Inspector: the shape type names and the time at which
 * acid rain starts, both exposed through getters.
 */
using UnityEngine;
using DragonBones;

/// <summary>
/// 物理消消乐关卡管理
/// </summary>
public class PFLevelCtrl : MonoBehaviour
{
    //骨骼数据
    [SerializeField]
    string[] _shapeTpye;
    //开始下雨的时间
    [SerializeField]
    float _acidRainTime;

    void Start()
    {
    }

    public string[] GetTypes()
    {
        return _shapeTpye;
    }

    public float GetAcidRainTime()
    {
        return _acidRainTime;
    }
}
