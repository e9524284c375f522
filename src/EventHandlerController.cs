using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// This code is used on an object to have it raise events on mouse down, up, and drag.
/// </summary>

public class EventHandlerController : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// This event is sent out whenever the drag delta value changes.
    /// </summary>

    public UnityEvent onDrag = new UnityEvent();

    /// <summary>
    /// This event is sent out whenever the drag delta value ends.
    /// </summary>

    public UnityEvent onEndDrag = new UnityEvent();

    /// <summary>
    /// This event is sent out whenever the mouse goes down.
    /// </summary>

    public UnityEvent onDown = new UnityEvent();

    /// <summary>
    /// This event is sent out whenever the mouse goes up.
    /// </summary>

    public UnityEvent onUp = new UnityEvent();

    /// <summary>
    /// Unity calls the empty Start and Update methods but they do nothing.
    /// </summary>
    void Start()
    {
		
    }

    void Update()
    {
    }

    /// <summary>
    /// Raise the drag event.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        onDrag.Invoke();
    }

    /// <summary>
    /// Raise the drag event.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        onEndDrag.Invoke();
    }

    /// <summary>
    /// Raise the down event.
    /// </summary>

    public void OnPointerDown(PointerEventData eventData)
    {
        onDown.Invoke();
    }

    /// <summary>
    /// Raise the up event.
    /// </summary>

    public void OnPointerUp(PointerEventData eventData)
    {
        onUp.Invoke();
    }
}
