// Stand-in for Unity's UnityEngine.SphereCollider (plain C# replacement, not Unity).
namespace UnityEngine
{
    // Treated as the axis-aligned cube around the sphere.
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                float r = radius * MaxAbs(t.lossyScale);
                Vector3 c = t.position + t.rotation * Vector3.Scale(center, t.lossyScale);
                return new Bounds(c, Vector3.one * (2f * r));
            }
        }
    }
}
