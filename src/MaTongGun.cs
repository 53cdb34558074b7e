/*
 * Clicking this object sets its sprite color to fully transparent, hiding it while it stays
 * active.
 */
using UnityEngine;

/// <summary>
/// 拉开塞子处理
/// </summary>
public class MaTongGun : MonoBehaviour
{

    private void OnMouseDown()
    {
      gameObject.GetComponent<SpriteRenderer>().color= new Color(0, 0, 0, 0);
    }
}
