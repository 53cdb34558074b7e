/*
 * Runs a callback after a delay on a coroutine of the single persistent instance, so pending
 * delays carry on across scene loads.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时执行，跨场景存在
/// </summary>
public class WaitToDoSomething : Singleton<WaitToDoSomething>
{
    private void Awake()
    {
        // A duplicate destroys only this component, while the first instance keeps running its
        // delays.
        if (Instance != this)
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 等待 seconds 秒（受 timeScale 影响）后执行 action
    /// </summary>
    public void WaitForTimeToDo(float seconds, Action action)
    {
        StartCoroutine(WaitToDo(seconds, action));
    }

    IEnumerator WaitToDo(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        // A null action just ends the wait.
        if (action != null)
        {
            action();
        }
    }
}
