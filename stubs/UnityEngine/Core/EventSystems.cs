// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the event data, EventSystem (current
// and the selected object) and the handler interfaces. The Host's click command sends the pointer
// events through EventDispatch, as Unity's input module does with ExecuteEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The EventSystem argument is dropped in this stub, unlike Unity, whose BaseEventData
        /// keeps it and reads selectedObject and currentInputModule through it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public Vector2 scrollDelta { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    /// <summary>
    /// This stub has no input modules and no Update, unlike Unity, whose EventSystem runs its
    /// current input module each frame; pointer and scroll events come only from
    /// EventDispatch.Click and EventDispatch.Scroll.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            if (selected != m_CurrentSelected)
            {
                EventDispatch.Execute<IDeselectHandler>(m_CurrentSelected, h => h.OnDeselect(pointer));
                m_CurrentSelected = selected;
                EventDispatch.Execute<ISelectHandler>(m_CurrentSelected, h => h.OnSelect(pointer));
            }
            m_SelectionGuard = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }
    }

    // Unity's ExecuteEvents: a handler gets the event if it is an active and enabled behaviour
    // (or not a behaviour); Hierarchy goes up from the object to the first one with a handler.
    internal static class EventDispatch
    {
        internal static bool Execute<T>(GameObject target, Action<T> send) where T : IEventSystemHandler
        {
            if (target == null)
                return false;
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try
                {
                    send(h);
                }
                catch (Exception e)
                {
                    Debug.Report(e);
                }
            }
            return handlers.Count > 0;
        }

        internal static GameObject Hierarchy<T>(GameObject target, Action<T> send) where T : IEventSystemHandler
        {
            for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, send))
                    return t.gameObject;
            return null;
        }

        internal static GameObject Handler<T>(GameObject target) where T : IEventSystemHandler
        {
            for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0)
                    return t.gameObject;
            return null;
        }

        private static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> result = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
                if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled))
                    result.Add((T)(object)c);
            return result;
        }

        // The wheel as the input module sends it, to the object under the pointer or a parent.
        internal static void Scroll(GameObject pointed)
        {
            PointerEventData data = new PointerEventData(EventSystem.current) { scrollDelta = Input.mouseScrollDelta };
            if (pointed != null && pointed.activeInHierarchy)
                Hierarchy<IScrollHandler>(pointed, h => h.OnScroll(data));
        }

        // A left click as the input module sends it: enter, down, up, and click when the object
        // that took the press is the one that handles the click.
        internal static void Click(GameObject target, GameObject lastEntered)
        {
            EventSystem es = EventSystem.current;
            PointerEventData data = new PointerEventData(es) { button = PointerEventData.InputButton.Left, clickCount = 1 };
            // Exit and enter reach only the first object up the parents that handles them here.
            // Unity's input module sends them to every object from the old or new target up to the
            // common parent of the two.
            if (lastEntered != null && lastEntered != target)
                Hierarchy<IPointerExitHandler>(lastEntered, h => h.OnPointerExit(data));
            if (lastEntered != target)
                Hierarchy<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
            if (es != null && Handler<ISelectHandler>(target) != es.currentSelectedGameObject)
                es.SetSelectedGameObject(null, data);
            GameObject clickHandler = Handler<IPointerClickHandler>(target);
            GameObject press = Hierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? clickHandler;
            Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            if (press != null && press == clickHandler)
                Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
        }
    }
}
