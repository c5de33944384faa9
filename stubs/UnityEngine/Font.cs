// Stand-in for Unity's UnityEngine.Font (plain C# replacement, not Unity; holds no glyphs).
namespace UnityEngine
{
    /// <summary>A font asset; blank placeholder.</summary>
    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }
}
