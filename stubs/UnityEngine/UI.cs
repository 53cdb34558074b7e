// Stand-in for the Unity engine (Unity is not on these machines): UI graphics, buttons, event
// system and raycasts. A UI object's screen rect is its RectTransform's sizeDelta centred on the
// screen centre plus the anchored positions from its canvas down to it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => _listeners.Add(a);
        public void RemoveListener(UnityAction a) => _listeners.Remove(a);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke() { foreach (var l in _listeners.ToList()) l(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

    public class VertexHelper
    {
        public void Clear() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        [NonSerialized] Material _material;
        public virtual Material material { get => _material ??= new Material(); set => _material = value; }
        public virtual Texture mainTexture => null;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        public RectTransform rectTransform => (RectTransform)transform;
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
        public virtual void Rebuild(CanvasUpdate update) { }
        /// <summary>
        /// This stub writes the alpha into color at once and ignores duration and ignoreTimeScale.
        /// Unity instead tweens the CanvasRenderer's alpha over the duration and leaves color
        /// unchanged.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);

        /// <summary>The screen rect (pixels) this graphic covers.</summary>
        internal Rect ScreenRect()
        {
            Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
            for (Transform t = transform; t != null && t.GetComponent<Canvas>() == null; t = t.parent) c += (Vector2)t.localPosition;
            Vector2 s = rectTransform.sizeDelta;
            return new Rect(c.x - s.x / 2, c.y - s.y / 2, s.x, s.y);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public enum ImageType { Simple, Sliced, Tiled, Filled }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public ImageType type;
        public bool preserveAspect;
        public override Texture mainTexture => sprite?.texture;
        /// <summary>The rect takes the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// This stub falls back to the object's own Image when targetGraphic is not an Image.
        /// Unity's Selectable.image gives only targetGraphic as Image.
        /// </summary>
        public Image image => targetGraphic as Image ?? GetComponent<Image>();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        [NonSerialized] ButtonClickedEvent _onClick;
        public ButtonClickedEvent onClick { get => _onClick ??= new ButtonClickedEvent(); set => _onClick = value; }
        public void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here; Unity's Button ignores every button but the left
            // one.
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : UIBehaviour
    {
        /// <summary>The active raycast targets under this canvas whose rect holds the position, topmost first.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            foreach (var g in GetComponentsInChildren<Graphic>().Reverse())
                if (g.enabled && g.raycastTarget && g.ScreenRect().Contains(eventData.position))
                    resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position, pressPosition, delta;
        public int pointerId, clickCount = 1;
        public GameObject pointerPress;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> _live = new List<EventSystem>();
        public static EventSystem current => _live.LastOrDefault(e => e);
        void OnEnable() => _live.Add(this);
        void OnDisable() => _live.Remove(this);

        /// <summary>True when an active raycast target's rect holds the pointer.</summary>
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 p = Input.mousePosition;
            // pointerId is ignored, and the mouse position is tested against every enabled raycast
            // target under a canvas. Unity instead asks the current input module whether that
            // pointer's last raycast hit a UI object.
            return FindObjectsOfType<UI.Graphic>().Any(g => g.enabled && g.raycastTarget && g.GetComponentInParent<Canvas>() != null && g.ScreenRect().Contains(p));
        }
    }

    public class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }
}
