// Stand-in for Unity's UnityEngine.UI.ContentSizeFitter (plain C# replacement, not Unity).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Sizes its rect to the preferred size of the layout group on the same object.</summary>
    public class ContentSizeFitter : UIBehaviour
    {
        /// <summary>
        /// Unity's FitMode also has MinSize (1); this stub keeps only Unconstrained and
        /// PreferredSize, with Unity's values.
        /// </summary>
        public enum FitMode
        {
            Unconstrained = 0,
            PreferredSize = 2
        }

        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit
        {
            get { return m_HorizontalFit; }
            set { m_HorizontalFit = value; }
        }

        public FitMode verticalFit
        {
            get { return m_VerticalFit; }
            set { m_VerticalFit = value; }
        }

        public virtual void SetLayoutHorizontal()
        {
            Fit(RectTransform.Axis.Horizontal, m_HorizontalFit);
        }

        public virtual void SetLayoutVertical()
        {
            Fit(RectTransform.Axis.Vertical, m_VerticalFit);
        }

        void Fit(RectTransform.Axis axis, FitMode mode)
        {
            // Unity reads the preferred size from every layout element on the object, while this
            // stub reads only a LayoutGroup and does nothing without one.
            LayoutGroup group = GetComponent<LayoutGroup>();
            RectTransform rect = transform as RectTransform;
            if (mode == FitMode.Unconstrained || group == null || rect == null)
            {
                return;
            }
            Vector2 size = group.GetPreferredSize();
            rect.SetSizeWithCurrentAnchors(axis, axis == RectTransform.Axis.Horizontal ? size.x : size.y);
        }
    }
}
