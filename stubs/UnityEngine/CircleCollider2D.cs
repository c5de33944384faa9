// Stand-in for Unity's UnityEngine.CircleCollider2D (plain C# replacement, not Unity).
namespace UnityEngine
{
    // Treated as the axis-aligned square around the circle.
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float r = radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
                Bounds b = Box2D(Vector2.zero);
                b.extents = new Vector3(r, r, 0f);
                return b;
            }
        }
    }
}
