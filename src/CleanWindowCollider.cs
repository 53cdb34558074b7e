/*
 * Does the same job as the floor version for points tagged "WindowCol". Each touched point is
 * counted and hidden. At zero, it sends "FINISH_LEVEL" and "返回客厅", destroys the target after two
 * seconds and brings the sprite's alpha up to 1 before hiding it.
 */
using UnityEngine;

public class CleanWindowCollider : MonoBehaviour
{
    [SerializeField] private GameObject _goTarget;
    public SpriteRenderer sr;
    private bool brushOver;
    /// <summary>
    /// Remaining points. The default of 9 means nine separate contacts finish the window.
    /// </summary>
    public int ColCount = 9;

    private void Update()
    {
        if (brushOver)
        {
            Color myColor = sr.material.color;
            // This runs only after brushOver is set. At roughly one alpha unit per second, the
            // sprite reaches 1 and is deactivated.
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
        if (collision.gameObject.tag == "WindowCol")
        {
            Debug.Log("擦玻璃音效");
            //音频
            Singleton<AudioManager>.Instance.PlayEffect("扫把");

            ColCount--;
            // Hiding the point stops a second contact with it from decrementing the count again.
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
