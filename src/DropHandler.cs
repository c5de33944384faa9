/*
 * Relays EventSystem drops onto this object to onDrop, passing the dragged GameObject from
 * pointerDrag rather than this one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 放下处理器
/// </summary>
public class DropHandler : MonoBehaviour, IDropHandler
{
    [System.Serializable]
    public class DropEvent : UnityEvent<GameObject> { }

    public DropEvent onDrop;

    public void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null)
        {
            onDrop.Invoke(eventData.pointerDrag);
        }
    }
}
