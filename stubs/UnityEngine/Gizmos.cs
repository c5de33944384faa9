// Stand-in for Unity's UnityEngine.Gizmos (plain C# replacement, not Unity).
namespace UnityEngine
{
    // Editor drawing aids: there is no scene view here, so the calls draw nothing.
    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
