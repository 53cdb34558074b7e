/*
 * Works like the toilet scrub count but for wiping water marks. Each touched "DirtyCollider" spot
 * is hidden and decrements ColCount, and at zero "完成擦水渍" is sent three seconds later so the toilet
 * manager can end the level.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 擦水渍碰撞
/// </summary>
public class CaShuiZiCol : MonoBehaviour
{
    /// <summary>
    /// 碰撞数量
    /// </summary>
    public int ColCount = 9;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Contains("DirtyCollider"))
        {
            collision.gameObject.SetActive(false);
            ColCount -= 1;
            if (ColCount <= 0)
            {
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(3,
                   () =>
                   {
                       MessageCenter.DispatchMessage("完成擦水渍", null);
                   });
            }
        }
    }
}
