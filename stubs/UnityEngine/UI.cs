// Plain stand-in for part of the Unity engine: the bits of uGUI and the event system the game uses
// (RectTransform, RectTransformUtility, UI.Image, EventSystems pointer handlers, Events.UnityEvent).
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // Lives beside the Transform on the same object; only its position is used.
    public class RectTransform : Component
    {
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 origin = rect.transform.position;
            localPoint = new Vector2(screenPoint.x - origin.x, screenPoint.y - origin.y);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get
            {
                RectTransform rect = GetComponent<RectTransform>();
                return rect != null ? rect : gameObject.AddComponent<RectTransform>();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
