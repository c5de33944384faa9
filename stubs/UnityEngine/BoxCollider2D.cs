// Stand-in for Unity's UnityEngine.BoxCollider2D (plain C# replacement, not Unity).
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get { return Box2D(size); }
        }
    }
}
