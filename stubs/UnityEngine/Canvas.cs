// Stand-in for Unity's UnityEngine.Canvas (plain C# replacement, not Unity).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        WorldSpace = 2
    }

    /// <summary>Lets a graphic refuse a raycast at some points.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    /// <summary>
    /// Root of a UI tree. A root screen-space canvas covers the screen: its rect is the screen size with its centre at the
    /// screen centre, so a point inside the canvas has the same world and screen coordinates.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private int m_SortingOrder;

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; FitScreen(); }
        }

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public float scaleFactor
        {
            get { return 1f; }
        }

        public bool isRootCanvas
        {
            get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas canvas = t.GetComponent<Canvas>();
                    if (canvas != null && canvas.enabled)
                    {
                        root = canvas;
                    }
                }
                return root;
            }
        }

        void Awake()
        {
            FitScreen();
        }

        void LateUpdate()
        {
            FitScreen();
        }

        void FitScreen()
        {
            if (m_RenderMode == RenderMode.WorldSpace || !isRootCanvas)
            {
                return;
            }
            RectTransform rectTransform = GetComponent<RectTransform>();
            if (rectTransform == null)
            {
                rectTransform = gameObject.AddComponent<RectTransform>();
            }
            Vector2 size = new Vector2(Screen.width, Screen.height);
            if (rectTransform.sizeDelta != size || rectTransform.position != new Vector3(size.x / 2, size.y / 2, 0))
            {
                rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = new Vector2(0.5f, 0.5f);
                rectTransform.sizeDelta = size;
                rectTransform.position = new Vector3(size.x / 2, size.y / 2, 0);
            }
        }
    }
}
