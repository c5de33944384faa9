// Stand-in for Unity's UnityEngine.Rigidbody (plain C# replacement, not Unity).
namespace UnityEngine
{
    // Plain motion: each fixed step damps the velocity by drag and moves the transform by it (PhysicsWorld);
    // no gravity or solver.
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;

        // ForceMode.Force: the force acts on the mass over one fixed step.
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        // A sleeping body is at rest until something gives it a velocity.
        public void Sleep()
        {
            velocity = Vector3.zero;
        }
    }
}
