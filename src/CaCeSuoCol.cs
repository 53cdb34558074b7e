/*
 * Counts how many dirty spots the scrubbing brush touches in the toilet scene. Each hit on a
 * collider whose tag contains "DirtyCollider" plays a scrub sound, hides that spot and lowers
 * ColCount. Once the count reaches zero, "完成刷厕所" is sent after a two-second wait, and the toilet
 * manager listens for it.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 刷厕所碰撞
/// </summary>
public class CaCeSuoCol : MonoBehaviour
{
    /// <summary>
    /// 碰撞数量
    /// </summary>
    public int ColCount = 9;

    [SerializeField]
    GameObject _goTarget;

    [SerializeField]
    UnityArmatureComponent _bubbleBone;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Contains("DirtyCollider"))
        {
            Debug.Log("擦厕所音效");
            Singleton<AudioManager>.Instance.PlayEffect("刷马桶", false);
            collision.gameObject.SetActive(false);
            ColCount -= 1;
            // With the default of 9, the bubble animation first starts on the third hit (count 6).
            // It is restarted on every later hit.
            if (ColCount < 7)
            {
                _bubbleBone.gameObject.SetActive(true);
                _bubbleBone.animation.Play("Scrub", -1);
            }

            if (ColCount <= 0)
            {
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(2,
                   () =>
                   {
                       MessageCenter.DispatchMessage("完成刷厕所", null);
                   });
            }
        }
    }
}
