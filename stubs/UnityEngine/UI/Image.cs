// Stand-in for Unity's UnityEngine.UI.Image (plain C# replacement, not Unity).
namespace UnityEngine.UI
{
    /// <summary>Shows a sprite; keeps its settings. fillAmount stays within 0..1.</summary>
    public class Image : MaskableGraphic, ICanvasRaycastFilter
    {
        public enum Type
        {
            Simple = 0,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Radial360 = 4
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private bool m_PreserveAspect;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>A blank placeholder sprite has no transparent pixels, so every point inside the rect is valid.</summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }
    }
}
