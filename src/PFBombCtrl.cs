/*
 * A bomb that goes off when an object tagged "PFShape" collides with it. It plays the "Bomb"
 * armature animation once and waits for the animation's length. Then it plays the particle effect
 * and sound and pushes every Rigidbody2D within _radius away from itself. _isBomb makes sure it
 * can only explode once.
 */
using UnityEngine;
using DragonBones;


/// <summary>
/// 炸弹控制
/// </summary>
public class PFBombCtrl : MonoBehaviour
{
    bool _isBomb;
    UnityArmatureComponent _bombDB;
    ParticleSystem _teXiao;
    [SerializeField]
    float _radius = 5;
    [SerializeField]
    int _force = 2000;

    private void Start()
    {
        _bombDB = GetComponentInChildren<UnityArmatureComponent>();
        _teXiao = GetComponentInChildren<ParticleSystem>();
    }

    private void Bomb()
    {
        if (_isBomb)
            return;
        _isBomb = true;
        _bombDB.animation.Play("Bomb", 1);
        // Uses the duration of the animation that just started, so the blast lines up with the end
        // of the animation.
        float time = _bombDB.animation.lastAnimationState.totalTime;
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(time, () =>
        {
            _teXiao.Play();
            Singleton<AudioManager>.Instance.PlayEffect("炸弹");
            Debug.Log("爆炸");
            Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, _radius);
            foreach (var item in cols)
            {
                if (item.GetComponent<Rigidbody2D>() != null)
                {
                    Vector2 relativityPos = item.transform.position - transform.position;
                    float distance = Vector2.Distance(item.transform.position, transform.position);
                    // Distances under 1 are clamped to 1, so the push never exceeds _force. With
                    // _force 2000, a body 4 units away gets 500, and a body 0.3 units away gets
                    // 2000.
                    if (distance < 1)
                        distance = 1;
                    item.GetComponent<Rigidbody2D>().AddForce(relativityPos.normalized * _force / distance);
                    Debug.Log(item.name);
                }
                // Schedules removal of the bomb one second later. Because this sits inside the
                // loop, it only happens when the circle finds at least one collider.
                Destroy(gameObject, 1);
            }
        });
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PFShape")
        {
            Bomb();
        }
    }
}
