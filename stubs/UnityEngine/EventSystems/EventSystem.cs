// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (plain C# replacement, not Unity).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The scene's event system: the enabled one is current. Pointer queries raycast the UI graphics of the canvases
    /// (raycastTarget, not blocked by a CanvasGroup), topmost first.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (current == null)
            {
                current = this;
            }
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
            base.OnDisable();
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        /// <summary>-1 is the mouse; 0 and up are touch finger ids.</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            // Unity answers this through the current input module, from the last pointer event for
            // that id, and also counts non-UI raycasters; this stub raycasts the UI graphics at
            // the current position.
            if (pointerId < 0)
            {
                return Raycast(Input.mousePosition).Count > 0;
            }
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.fingerId == pointerId)
                {
                    return Raycast(touch.position).Count > 0;
                }
            }
            return false;
        }

        /// <summary>The UI graphics under a screen point, topmost first.</summary>
        internal static List<GameObject> Raycast(Vector2 screenPoint)
        {
            List<KeyValuePair<Graphic, List<int>>> hits = new List<KeyValuePair<Graphic, List<int>>>();
            foreach (Graphic graphic in Object.FindObjectsOfType<Graphic>())
            {
                Canvas canvas = graphic.canvas;
                if (!graphic.raycastTarget || !graphic.isActiveAndEnabled || canvas == null || !BlocksRaycasts(graphic.transform))
                {
                    continue;
                }
                Camera camera = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
                if (RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, screenPoint, camera) && graphic.Raycast(screenPoint, camera))
                {
                    List<int> order = HierarchyOrder(graphic.transform);
                    // Unity orders hits by sorting layer and, for camera canvases, by distance as
                    // well; here only the root canvas sortingOrder, then the sibling-index path,
                    // decide the order.
                    order.Insert(0, canvas.rootCanvas.sortingOrder);
                    hits.Add(new KeyValuePair<Graphic, List<int>>(graphic, order));
                }
            }
            // Higher sorting order first, then later in the hierarchy (drawn on top) first.
            hits.Sort((a, b) => Compare(b.Value, a.Value));
            List<GameObject> results = new List<GameObject>();
            foreach (KeyValuePair<Graphic, List<int>> hit in hits)
            {
                results.Add(hit.Key.gameObject);
            }
            return results;
        }

        static bool BlocksRaycasts(Transform transform)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts)
                    {
                        return false;
                    }
                    if (group.enabled && group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        static List<int> HierarchyOrder(Transform transform)
        {
            List<int> order = new List<int>();
            for (Transform t = transform; t.parent != null; t = t.parent)
            {
                Transform parent = t.parent;
                for (int i = 0; i < parent.childCount; i++)
                {
                    if (parent.GetChild(i) == t)
                    {
                        order.Insert(0, i);
                        break;
                    }
                }
            }
            return order;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Count.CompareTo(b.Count);
        }
    }
}
