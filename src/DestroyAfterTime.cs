/*
 * Destroys its own GameObject DelayTime seconds after Start, four by default.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    /// <summary>
    /// 物体被销毁之前的延迟时间
    /// </summary>
    public float DelayTime = 4;

    void Start()
    {
        Destroy(gameObject, DelayTime);
    }
}
