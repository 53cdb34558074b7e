/*
 * Drifts a cloud left forever: after DelayTime it slides to x -13, then jumps back to x 12 at a
 * random height of 4 to 8.5. It picks a new duration of 18 to 29 seconds and repeats, waiting
 * DelayTime again each cycle.
 */
using UnityEngine;
using DG.Tweening;

public class CloudMove : MonoBehaviour
{
    public float DelayTime;
    public float Duration;

    void Start()
    {
        Move();
    }

    private void Move()
    {
        Singleton<WaitToDoSomething>.Instance.WaitForTimeToDo(DelayTime, () =>
        {
            transform.DOMoveX(-13f, Duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.position = new Vector3(12f, Random.Range(4f, 8.5f));
                Duration = Random.Range(18, 30);
                Move();
            });
        });

    }
}
