// Stand-in for Unity's UnityEngine.Collider2D (plain C# replacement, not Unity).
namespace UnityEngine
{
    // 2D shapes live in the XY plane; their bounds have no depth (z size 0 at the transform's z).
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        public virtual Bounds bounds
        {
            get { return Box2D(Vector2.zero); }
        }

        internal Bounds Box2D(Vector2 size)
        {
            Bounds b = Collider.WorldBox(transform, offset, new Vector3(size.x, size.y, 0f));
            b.extents = new Vector3(b.extents.x, b.extents.y, 0f);
            return b;
        }
    }
}
