// Stand-in for Unity's UnityEngine.Physics (plain C# replacement, not Unity).
namespace UnityEngine
{
    /// <summary>
    /// Only two of Unity's Raycast overloads are here.
    /// </summary>
    public class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return PhysicsWorld.Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return PhysicsWorld.Raycast(ray, out hitInfo, maxDistance, layerMask);
        }
    }
}
