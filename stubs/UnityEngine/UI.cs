// Stand-in for the Unity engine, which is not on this machine: UI components, their events and the
// pointer event interfaces; the start sends the clicks, typing and touches.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners called in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke() => listeners.ToList().ForEach(l => l());
    }

    /// <summary>
    /// Listeners that take one argument.
    /// </summary>
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0) => listeners.ToList().ForEach(l => l(arg0));
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A button; a click invokes onClick while it is interactable.
    /// </summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        public bool interactable = true;
    }

    /// <summary>
    /// An image, with a fill for bars and circles.
    /// </summary>
    public class Image : Behaviour
    {
        public float fillAmount = 1f;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    /// <summary>
    /// A UI text.
    /// </summary>
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>
    /// A text field; onEndEdit runs when typing ends.
    /// </summary>
    public class InputField : Behaviour
    {
        public string text;

        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }

    /// <summary>
    /// Screen space to UI space.
    /// </summary>
    public static class RectTransformUtility
    {
        /// <summary>The point relative to the rectangle's pivot.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// A finger on the screen.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position;

        public Camera pressEventCamera;
    }

    /// <summary>Takes a finger touching down.</summary>
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>Takes a finger dragging.</summary>
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>Takes a finger lifted.</summary>
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
