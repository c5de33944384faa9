// Stand-in for Unity's UnityEngine.SpriteRenderer (plain C# replacement, not Unity).
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // The sprite's box under the transform's position, rotation and lossy scale.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Bounds local = sprite.bounds;
                return Collider.WorldBox(transform, local.center, local.size);
            }
        }
    }
}
