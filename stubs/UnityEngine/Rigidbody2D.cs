// Stand-in for Unity's UnityEngine.Rigidbody2D (plain C# replacement, not Unity).
namespace UnityEngine
{
    // Plain motion in the XY plane: each fixed step moves the transform by velocity (PhysicsWorld).
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        // Degrees about the z axis.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        public void Sleep()
        {
            velocity = Vector2.zero;
        }
    }
}
