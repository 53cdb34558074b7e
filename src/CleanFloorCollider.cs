/*
 * Counts trigger contacts with objects tagged "FloorCol" and hides each one it touches. When the
 * count reaches zero, it reports the level finished, destroys the target two seconds later, sends
 * "返回客厅" and starts raising the sprite's alpha until it is hidden.
 */
using UnityEngine;

public class CleanFloorCollider : MonoBehaviour
{
    [SerializeField] private GameObject _goTarget;
    public SpriteRenderer sr;
    private bool brushOver;
    /// <summary>
    /// Contacts still needed. With the default of 9, the ninth distinct point brings it to 0 and
    /// ends the task.
    /// </summary>
    public int ColCount = 9;

    void Update()
    {
        if (brushOver)
        {
            // Alpha grows by Time.deltaTime each frame, so starting from 0 the sprite is opaque
            // after about one second and is then deactivated.
            Color myColor = sr.material.color;
            myColor.a += Time.deltaTime;
            sr.material.color = myColor;
            if (myColor.a >= 1)
            {
                brushOver = false;
                sr.gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FloorCol")
        {
            Debug.Log("扫把碰到碰撞点音效");
            //音频
            Singleton<AudioManager>.Instance.PlayEffect("扫把2");

            ColCount--;
            // A deactivated point no longer triggers, so the same point cannot be counted twice.
            collision.gameObject.SetActive(false);

            if (ColCount <= 0)
            {
                brushOver = true;
                MessageCenter.DispatchMessage("FINISH_LEVEL", new MessageEntity(null, 1));
                Destroy(_goTarget, 2f);
                MessageCenter.DispatchMessage("返回客厅");           
            }
        }
    }
}
