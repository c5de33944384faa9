// Stand-in for Unity's UnityEngine.Collision2D (plain C# replacement, not Unity).
namespace UnityEngine
{
    // What one side of a 2D contact learns about the other side.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }

        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }
}
