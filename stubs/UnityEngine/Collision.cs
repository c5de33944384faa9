// Stand-in for Unity's UnityEngine.Collision (plain C# replacement, not Unity).
namespace UnityEngine
{
    // What one side of a contact learns about the other side.
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }

        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }
}
