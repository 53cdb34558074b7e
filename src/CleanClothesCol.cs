/*
 * Counts hits on "ClothesCol" spots as this object moves over a garment. Each hit plays a sound,
 * hides the spot and spawns a particle burst at this object's position. When ColCount reaches
 * zero, Update raises the alpha of sr until it is opaque and then hides it, and "NEXT_CLOTHE" is
 * sent four seconds later so the next garment is shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 衣服出现污渍并展示清洗过程
/// </summary>
public class CleanClothesCol : MonoBehaviour
{
    /// <summary>
    /// 碰撞数量
    /// </summary>
    public int ColCount = 10;

    private bool brushOver;

    private ParticleSystem _ps;

    public SpriteRenderer sr;

    public GameObject _goPrePs;

    // Update is called once per frame
    void Update()
    {
        if (brushOver)
        {
            // Alpha rises by Time.deltaTime each frame, so starting from 0 it reaches 1 after
            // about one second, then the flag is cleared and the sprite hidden.
            Color color = sr.material.color;
            color.a += Time.deltaTime;
            sr.material.color = color;
            if (color.a >= 1)
            {
                brushOver = false;
                sr.gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ClothesCol")
        {
            Debug.Log("熨斗碰到碰撞点音效");
            Singleton<AudioManager>.Instance.PlayEffect("扫把2", false);
            ColCount -= 1;
            collision.gameObject.SetActive(false);

            // A new particle instance is created per hit, and _ps only keeps the most recent one.
            GameObject go = Instantiate(_goPrePs);
            go.transform.position = this.transform.position;

            _ps = go.GetComponent<ParticleSystem>();
            _ps.Play();

            if (ColCount <= 0)
            {
                brushOver = true;
                MessageCenter.DispatchMessage("FINISH_LEVEL", new MessageEntity(null, 1));
                Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(4,
                   () =>
                   {
                       MessageCenter.DispatchMessage("NEXT_CLOTHE", null);
                   });
            }

        }
    }
}
