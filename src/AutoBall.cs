using DG.Tweening;
using UnityEngine;

/// <summary>
/// Test shot: carries the ball over the hoop and down through its goal (the trigger carrying
/// GoalAudioEffect, or the backboard itself when there is none), dispatching "Score" as it passes
/// the goal, then "NextBall" and the ball goes, as a real shot does.
/// </summary>
public class AutoBall : MonoBehaviour
{
    [SerializeField] private float _flyTime = 0.8f;

    /// <summary>
    /// Starts the carry into the hoop that backboard belongs to.
    /// </summary>
    public void AutoMove(GameObject backboard)
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (body != null)
        {
            body.bodyType = RigidbodyType2D.Kinematic;
            body.velocity = Vector2.zero;
        }
        Vector3 goal = FindGoal(backboard).position;
        transform.DOMove(goal + Vector3.up * 1.5f, _flyTime).onComplete = () =>
        {
            transform.DOMove(goal, _flyTime / 4).onComplete = () =>
            {
                MessageCenter.DispatchMessage("Score");
                transform.DOMove(goal + Vector3.down * 2f, _flyTime / 2).onComplete = () =>
                {
                    MessageCenter.DispatchMessage("NextBall");
                    Destroy(gameObject);
                };
            };
        };
    }

    /// <summary>
    /// The goal of the hoop (the backboard's topmost parent and its children).
    /// </summary>
    private static Transform FindGoal(GameObject backboard)
    {
        Transform root = backboard.transform;
        while (root.parent != null)
        {
            root = root.parent;
        }
        GoalAudioEffect goal = root.gameObject.GetComponentInChildren<GoalAudioEffect>();
        return goal != null ? goal.transform : backboard.transform;
    }
}
