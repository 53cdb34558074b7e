/*
 * Routes UI pointer clicks on a GameObject to a single assignable callback that receives that
 * GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI 点击监听：EventTriggerListener.Get(go).onClick = 回调
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// 取物体上的监听组件，没有时添加一个
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        // A second Get on the same object returns the existing listener, so assigning onClick
        // replaces the earlier callback.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
