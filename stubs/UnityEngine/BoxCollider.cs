// Stand-in for Unity's UnityEngine.BoxCollider (plain C# replacement, not Unity).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return WorldBox(transform, center, size); }
        }
    }
}
