/*
 * Relays the EventSystem's begin-drag, drag and end-drag callbacks to inspector-assigned events,
 * passing each one the GameObject being dragged.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 拽动处理器
/// </summary>
public class DragHandler : MonoBehaviour,
    IBeginDragHandler,
    IDragHandler,
    IEndDragHandler
{
    /// <summary>
    /// Concrete non-generic UnityEvent subclass so the inspector can serialize these events.
    /// </summary>
    [System.Serializable]
    public class DragEvent : UnityEvent<GameObject> { }

    public DragEvent onBeginDrag;
    public DragEvent onDrag;
    public DragEvent onEndDrag;
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            // pointerDrag is the object receiving the drag, normally this one.
            onBeginDrag.Invoke(eventData.pointerDrag);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag.Invoke(eventData.pointerDrag);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag.Invoke(eventData.pointerDrag);
        }
    }
}
