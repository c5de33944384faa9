// Stand-in for Unity's UnityEngine.Sprite (plain C# replacement, not Unity).
namespace UnityEngine
{
    /// <summary>A rect of a texture with a pivot; a blank placeholder is 100 x 100 pixels at 100 pixels per unit.</summary>
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;

        internal Sprite()
        {
            rect = new Rect(0f, 0f, 100f, 100f);
            pivot = new Vector2(50f, 50f);
        }

        public Rect rect { get; private set; }

        /// <summary>The pivot in pixels from the rect's bottom-left corner.</summary>
        public Vector2 pivot { get; private set; }

        const float pixelsPerUnit = 100f;

        public Texture2D texture
        {
            get { return m_Texture ?? (m_Texture = new Texture2D((int)rect.width, (int)rect.height)); }
        }

        /// <summary>In local units, around the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit;
                Vector2 center = (rect.size / 2f - pivot) / pixelsPerUnit;
                return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
            }
        }

        /// <summary>pivot is normalised (0..1) within rect.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.rect = rect;
            sprite.pivot = Vector2.Scale(pivot, rect.size);
            return sprite;
        }
    }
}
