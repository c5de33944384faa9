// Stand-in for Unity's UnityEngine.UI layout groups (plain C# replacement, not Unity).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Places its active child rects each frame (after Update), from the upper-left corner inside the padding, with
    /// children anchored to that corner as Unity's groups anchor them; a ContentSizeFitter on the group is applied first.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding ?? (m_Padding = new RectOffset()); }
            set { m_Padding = value; }
        }

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected List<RectTransform> rectChildren
        {
            get
            {
                List<RectTransform> children = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    RectTransform child = transform.GetChild(i) as RectTransform;
                    // Unity also leaves out children whose layout ignorer sets ignoreLayout, while
                    // this stub keeps every active RectTransform child.
                    if (child != null && child.gameObject.activeInHierarchy)
                    {
                        children.Add(child);
                    }
                }
                return children;
            }
        }

        /// <summary>The size that holds all children and the padding.</summary>
        internal abstract Vector2 GetPreferredSize();

        protected abstract void SetChildren();

        public virtual void SetLayoutHorizontal()
        {
            SetChildren();
        }

        public virtual void SetLayoutVertical()
        {
            SetChildren();
        }

        /// <summary>
        /// Unity rebuilds a layout through its layout rebuilder when the layout is marked dirty,
        /// while this stub refits the rect and re-places the children in every LateUpdate.
        /// </summary>
        protected virtual void LateUpdate()
        {
            ContentSizeFitter fitter = GetComponent<ContentSizeFitter>();
            if (fitter != null && fitter.enabled)
            {
                fitter.SetLayoutHorizontal();
                fitter.SetLayoutVertical();
            }
            if (rectTransform != null)
            {
                SetChildren();
            }
        }

        /// <summary>Puts a child's upper-left corner at (x, y) below and right of the group's upper-left corner.</summary>
        protected void SetChild(RectTransform child, float x, float y, Vector2 size)
        {
            child.anchorMin = child.anchorMax = new Vector2(0f, 1f);
            child.sizeDelta = size;
            child.anchoredPosition = new Vector2(x + size.x * child.pivot.x, -y - size.y * (1f - child.pivot.y));
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        internal abstract bool vertical { get; }

        internal override Vector2 GetPreferredSize()
        {
            float along = 0f;
            float across = 0f;
            List<RectTransform> children = rectChildren;
            foreach (RectTransform child in children)
            {
                Vector2 size = child.rect.size;
                along += vertical ? size.y : size.x;
                across = Mathf.Max(across, vertical ? size.x : size.y);
            }
            along += Mathf.Max(0, children.Count - 1) * m_Spacing;
            return vertical
                ? new Vector2(across + padding.horizontal, along + padding.vertical)
                : new Vector2(along + padding.horizontal, across + padding.vertical);
        }

        protected override void SetChildren()
        {
            float cursor = vertical ? padding.top : padding.left;
            foreach (RectTransform child in rectChildren)
            {
                Vector2 size = child.rect.size;
                if (vertical)
                {
                    SetChild(child, padding.left, cursor, size);
                    cursor += size.y + m_Spacing;
                }
                else
                {
                    SetChild(child, cursor, padding.top, size);
                    cursor += size.x + m_Spacing;
                }
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool vertical
        {
            get { return false; }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool vertical
        {
            get { return true; }
        }
    }

    /// <summary>Cells of cellSize in rows (startAxis Horizontal) or columns (Vertical); the constraint fixes the column or row count.</summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        /// <summary>
        /// Unity exposes the start axis as the startAxis property, but this stub has only the
        /// serialized field, so it stays Horizontal unless a subclass sets it.
        /// </summary>
        [SerializeField] protected Axis m_StartAxis = Axis.Horizontal;
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] protected int m_ConstraintCount = 2;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }

        /// <summary>Columns and rows for n cells.</summary>
        void GetGrid(int n, out int columns, out int rows)
        {
            n = Mathf.Max(1, n);
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                columns = m_ConstraintCount;
                rows = Mathf.CeilToInt(n / (float)columns);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                rows = m_ConstraintCount;
                columns = Mathf.CeilToInt(n / (float)rows);
            }
            else
            {
                float width = rectTransform.rect.width - padding.horizontal + m_Spacing.x;
                columns = Mathf.Clamp(Mathf.FloorToInt(width / (m_CellSize.x + m_Spacing.x)), 1, n);
                rows = Mathf.CeilToInt(n / (float)columns);
            }
        }

        internal override Vector2 GetPreferredSize()
        {
            int columns, rows;
            // For a Flexible grid, Unity bases the preferred width on about the square root of the
            // child count in columns, while this stub takes the columns that fit the current rect
            // width.
            GetGrid(rectChildren.Count, out columns, out rows);
            return new Vector2(
                padding.horizontal + columns * m_CellSize.x + (columns - 1) * m_Spacing.x,
                padding.vertical + rows * m_CellSize.y + (rows - 1) * m_Spacing.y);
        }

        protected override void SetChildren()
        {
            List<RectTransform> children = rectChildren;
            int columns, rows;
            GetGrid(children.Count, out columns, out rows);
            for (int i = 0; i < children.Count; i++)
            {
                int column = m_StartAxis == Axis.Horizontal ? i % columns : i / rows;
                int row = m_StartAxis == Axis.Horizontal ? i / columns : i % rows;
                SetChild(children[i],
                    padding.left + column * (m_CellSize.x + m_Spacing.x),
                    padding.top + row * (m_CellSize.y + m_Spacing.y),
                    m_CellSize);
            }
        }
    }
}
