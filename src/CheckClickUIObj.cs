using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 检测是否点击UIObj
/// </summary>
public static class CheckClickUIObj
{
    /// <summary>
    /// 增加触摸事件时调用，当按下手指时，判断是否按到UI的脚本
    /// </summary>
    public static bool CheckIsClickUIObj()
    {
        // True when the first touch, if there is one, is over UI.
        return Input.touchCount > 0
            && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
    }

    public static bool CheckGuiRaycastObjects()
    {
        //也可指定MainCamera作为EventCamera
        PointerEventData ped = new PointerEventData(EventSystem.current)
        {
            pressPosition = Input.mousePosition,
            position = Input.mousePosition
        };
        List<RaycastResult> list = new List<RaycastResult>();
        // Hits only UI under the canvas holding UIObjectMask, so that instance must already exist.
        UIObjectMask.Instance.GraphicRaycaster.Raycast(ped, list);
        return list.Count > 0;
    }
}
