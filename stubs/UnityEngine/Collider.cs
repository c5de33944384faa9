// Stand-in for Unity's UnityEngine.Collider (plain C# replacement, not Unity).
using System;

namespace UnityEngine
{
    // Shapes are approximated by their world axis-aligned bounds (see PhysicsWorld).
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        // World bounds of a local box (center, size) under the transform's position, rotation and lossy scale.
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 scale = t.lossyScale;
            Quaternion rotation = t.rotation;
            Vector3 half = Vector3.Scale(size, scale) * 0.5f;
            Vector3 ax = rotation * new Vector3(half.x, 0f, 0f);
            Vector3 ay = rotation * new Vector3(0f, half.y, 0f);
            Vector3 az = rotation * new Vector3(0f, 0f, half.z);
            Vector3 extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            Bounds b = new Bounds(t.position + rotation * Vector3.Scale(center, scale), Vector3.zero);
            b.extents = extents;
            return b;
        }

        internal static float MaxAbs(Vector3 v)
        {
            return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
        }
    }
}
