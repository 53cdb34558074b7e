/*
 * Exposes the GraphicRaycaster on its own GameObject through the static Instance set in Awake. The
 * raycaster is looked up on first access and then cached.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIObjectMask : MonoBehaviour
{
    public static UIObjectMask Instance;
    GraphicRaycaster _graphicRaycaster;
    public GraphicRaycaster GraphicRaycaster
    {
        get
        {
            if (_graphicRaycaster == null)
            {
                _graphicRaycaster = GetComponent<GraphicRaycaster>();
            }
            return _graphicRaycaster;
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
