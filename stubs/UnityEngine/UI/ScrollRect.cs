// Stand-in for Unity's UnityEngine.UI.ScrollRect (plain C# replacement, not Unity).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Dragging moves the content along the enabled axes; after a drag the content glides on with its velocity,
    /// slowing by decelerationRate per second (inertia). Once released, the content is held inside its bounds as Clamped
    /// holds it: it covers the viewport, and the velocity stops on an axis where it hits an edge.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private RectTransform m_Viewport;

        private Vector2 m_Velocity;
        private bool m_Dragging;
        private Vector2 m_PointerStart;
        private Vector2 m_ContentStart;
        private Vector2 m_PrevPosition;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStart);
            m_ContentStart = m_Content.anchoredPosition;
            m_PrevPosition = m_ContentStart;
            m_Velocity = Vector2.zero;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            Vector2 pointer;
            if (!m_Dragging || !IsActive() || !RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out pointer))
            {
                return;
            }
            Vector2 position = m_ContentStart + pointer - m_PointerStart;
            if (!m_Horizontal)
            {
                position.x = m_Content.anchoredPosition.x;
            }
            if (!m_Vertical)
            {
                position.y = m_Content.anchoredPosition.y;
            }
            m_Content.anchoredPosition = position;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        protected virtual void LateUpdate()
        {
            float deltaTime = Time.unscaledDeltaTime;
            if (m_Content == null || deltaTime <= 0f)
            {
                return;
            }
            Vector2 position = m_Content.anchoredPosition;
            if (m_Dragging)
            {
                // The velocity follows the drag, smoothed over a few frames.
                m_Velocity = Vector2.Lerp(m_Velocity, (position - m_PrevPosition) / deltaTime, deltaTime * 10f);
            }
            else if (m_Inertia && m_Velocity != Vector2.zero)
            {
                m_Velocity *= Mathf.Pow(m_DecelerationRate, deltaTime);
                if (m_Velocity.magnitude < 1f)
                {
                    m_Velocity = Vector2.zero;
                }
                position += m_Velocity * deltaTime;
                m_Content.anchoredPosition = position;
            }
            else
            {
                m_Velocity = Vector2.zero;
            }
            if (!m_Dragging)
            {
                Vector2 offset = BoundsOffset();
                if (offset.x != 0f) m_Velocity.x = 0f;
                if (offset.y != 0f) m_Velocity.y = 0f;
                position += offset;
                m_Content.anchoredPosition = position;
            }
            m_PrevPosition = position;
        }

        /// <summary>
        /// How far the content must move on each enabled axis to cover the viewport; where it is the smaller, its top
        /// or left edge goes to the viewport's.
        /// </summary>
        Vector2 BoundsOffset()
        {
            Rect view = viewRect.rect;
            Vector2 min = viewRect.InverseTransformPoint(m_Content.TransformPoint(m_Content.rect.min));
            Vector2 max = viewRect.InverseTransformPoint(m_Content.TransformPoint(m_Content.rect.max));
            Vector2 offset = Vector2.zero;
            if (m_Horizontal)
            {
                offset.x = min.x > view.xMin ? view.xMin - min.x : max.x < view.xMax ? view.xMax - max.x : 0f;
            }
            if (m_Vertical)
            {
                offset.y = max.y < view.yMax ? view.yMax - max.y : min.y > view.yMin ? view.yMin - min.y : 0f;
            }
            return offset;
        }
    }
}
