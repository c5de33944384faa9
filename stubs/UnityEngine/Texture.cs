// Stand-in for Unity's UnityEngine.Texture (plain C# replacement, not Unity).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }
}
