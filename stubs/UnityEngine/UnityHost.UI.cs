// Stand-in host interface (not Unity API): the UI part, which presses UI objects and IMGUI buttons as a player would.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        /// <summary>
        /// Presses and releases the pointer on an object, as a tap on its centre: pointer down and up go to the first
        /// handler from the object upwards, the click to the pressed object when it also takes clicks (a Button runs onClick
        /// when active and interactable). False when the object is inactive, nothing handled the tap, or the clicked
        /// control is not interactable.
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = Press(go, ScreenCenter(go));
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (data.pointerPress != null)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            }
            if (clickHandler != null && clickHandler == data.pointerPress)
            {
                // Whether the control takes the tap is decided before the click, which may disable or hide it.
                Selectable selectable = clickHandler.GetComponent<Selectable>();
                bool taken = selectable == null || (selectable.IsActive() && selectable.IsInteractable());
                ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
                return taken;
            }
            return data.pointerPress != null;
        }

        /// <summary>
        /// Presses the pointer on an object at screen point from, drags it to screen point to and releases it there:
        /// pointer down, begin drag, drag moves, drop on what lies under the end point (the UI first, then colliders seen by
        /// the main camera; the dragged object itself is passed over), pointer up and end drag. With seconds above zero the
        /// moves are spread over host frames of 1/60 s, so the game runs while the pointer is held. False when nothing took
        /// the press or the drag.
        /// </summary>
        public static bool Drag(GameObject go, Vector2 from, Vector2 to, float seconds = 0f)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = Press(go, from);
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (data.pointerDrag != null)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            }
            int steps = seconds > 0f ? Mathf.Max(1, Mathf.RoundToInt(seconds * 60f)) : 1;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 position = Vector2.Lerp(from, to, i / (float)steps);
                data.position = position;
                if (data.pointerDrag != null)
                {
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                }
                if (seconds > 0f)
                {
                    Step(seconds / steps);
                }
            }
            if (data.pointerPress != null)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            }
            if (data.pointerDrag != null)
            {
                GameObject target = DropTarget(to, data.pointerDrag.transform);
                ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            }
            return data.pointerPress != null || data.pointerDrag != null;
        }

        /// <summary>Queues a press of the IMGUI button with this label: during the next frame's OnGUI that button returns true once.</summary>
        public static void ClickGUI(string label)
        {
            GUIState.Queue(label);
        }

        static PointerEventData Press(GameObject go, Vector2 position)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = position;
            data.pointerPress = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler)
                ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            return data;
        }

        /// <summary>The centre of a UI rect in screen space, or of a scene object as the main camera sees it.</summary>
        static Vector2 ScreenCenter(GameObject go)
        {
            RectTransform rect = go.transform as RectTransform;
            if (rect != null)
            {
                Vector3 world = rect.TransformPoint(rect.rect.center);
                Graphic graphic = go.GetComponent<Graphic>();
                Canvas canvas = graphic != null ? graphic.canvas : go.GetComponentInParent<Canvas>();
                Camera camera = canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
                return RectTransformUtility.WorldToScreenPoint(camera, world);
            }
            Camera main = Camera.main;
            return main != null ? RectTransformUtility.WorldToScreenPoint(main, go.transform.position) : Vector2.zero;
        }

        static GameObject DropTarget(Vector2 screenPoint, Transform dragged)
        {
            foreach (GameObject hitObject in EventSystem.Raycast(screenPoint))
            {
                if (!hitObject.transform.IsChildOf(dragged))
                {
                    return hitObject;
                }
            }
            RaycastHit hit;
            Camera main = Camera.main;
            if (main != null && Physics.Raycast(main.ScreenPointToRay(screenPoint), out hit, Mathf.Infinity, ~0)
                && !hit.collider.transform.IsChildOf(dragged))
            {
                return hit.collider.gameObject;
            }
            return null;
        }
    }
}
