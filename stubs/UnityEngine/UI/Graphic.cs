// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic (plain C# replacement, not Unity).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A drawable UI element: keeps its colour and material; nothing is drawn. Raycasts hit its rect.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultMaterial;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public static Material defaultGraphicMaterial
        {
            get { return s_DefaultMaterial ?? (s_DefaultMaterial = new Material()); }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Without its own material a graphic uses the shared default one, as Unity does.</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get
            {
                RectTransform rect = transform as RectTransform;
                return rect != null ? rect : gameObject.AddComponent<RectTransform>();
            }
        }

        /// <summary>The nearest enabled Canvas above (or on) this object.</summary>
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Canvas found = t.GetComponent<Canvas>();
                    if (found != null && found.enabled)
                    {
                        return found;
                    }
                }
                return null;
            }
        }

        /// <summary>False when a raycast filter on this object refuses the point.</summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            foreach (Component component in GetComponents<Component>())
            {
                ICanvasRaycastFilter filter = component as ICanvasRaycastFilter;
                Behaviour behaviour = component as Behaviour;
                if (filter != null && (behaviour == null || behaviour.enabled) && !filter.IsRaycastLocationValid(sp, eventCamera))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;

        public bool maskable
        {
            get { return m_Maskable; }
            set { m_Maskable = value; }
        }
    }
}
