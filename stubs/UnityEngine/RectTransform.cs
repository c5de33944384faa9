// Stand-in for Unity's UnityEngine.RectTransform (plain C# replacement, not Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A UI transform: a rectangle of size sizeDelta plus the anchor spread of the parent's rect, around the pivot.
    /// anchoredPosition is the local position's x and y less the anchor reference point in the parent's rect (zero for
    /// centred anchors in a centred parent). When a rect changes, its children keep their anchored positions.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        [SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y) - AnchorReference(); }
            set { Vector2 p = AnchorReference() + value; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { Change(() => m_AnchorMin = value); }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { Change(() => m_AnchorMax = value); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { Change(() => m_SizeDelta = value); }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { Change(() => m_Pivot = value); }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentSize());
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                Change(() => m_SizeDelta -= offset);
                anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                Change(() => m_SizeDelta += offset);
                anchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 spread = Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentSize());
            Vector2 delta = m_SizeDelta;
            if (axis == Axis.Horizontal)
            {
                delta.x = size - spread.x;
            }
            else
            {
                delta.y = size - spread.y;
            }
            sizeDelta = delta;
        }

        Vector2 ParentSize()
        {
            RectTransform parentRect = parent as RectTransform;
            return parentRect != null ? parentRect.rect.size : Vector2.zero;
        }

        /// <summary>Where anchoredPosition zero lies in the parent's local space.</summary>
        Vector2 AnchorReference()
        {
            RectTransform parentRect = parent as RectTransform;
            if (parentRect == null)
            {
                return Vector2.zero;
            }
            Rect r = parentRect.rect;
            Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return r.min + Vector2.Scale(anchor, r.size);
        }

        /// <summary>Applies a change to this rect while this rect and all rects below it keep their anchored positions.</summary>
        void Change(System.Action change)
        {
            Vector2 position = anchoredPosition;
            List<KeyValuePair<RectTransform, Vector2>> below = new List<KeyValuePair<RectTransform, Vector2>>();
            CaptureChildren(below);
            change();
            anchoredPosition = position;
            foreach (KeyValuePair<RectTransform, Vector2> item in below)
            {
                item.Key.anchoredPosition = item.Value;
            }
        }

        void CaptureChildren(List<KeyValuePair<RectTransform, Vector2>> below)
        {
            for (int i = 0; i < childCount; i++)
            {
                RectTransform child = GetChild(i) as RectTransform;
                if (child != null)
                {
                    below.Add(new KeyValuePair<RectTransform, Vector2>(child, child.anchoredPosition));
                    child.CaptureChildren(below);
                }
            }
        }
    }
}
