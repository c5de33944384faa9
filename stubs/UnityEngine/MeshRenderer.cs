// Stand-in for Unity's UnityEngine.MeshRenderer (plain C# replacement, not Unity).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
