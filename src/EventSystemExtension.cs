using UnityEngine;
using UnityEngine.EventSystems;

public static class EventSystemExtension
{
    /// <summary>
    /// Whether the mouse or any touch is over a UI object; false without an event system.
    /// </summary>
    public static bool IsPointerOverUIObject(this EventSystem eventSystem)
    {
        if (eventSystem == null) return false;
        if (eventSystem.IsPointerOverGameObject()) return true;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (eventSystem.IsPointerOverGameObject(Input.GetTouch(i).fingerId)) return true;
        }
        return false;
    }
}
