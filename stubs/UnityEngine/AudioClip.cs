// Stand-in for Unity's UnityEngine.AudioClip (plain C# replacement, not Unity; holds no sound data).
namespace UnityEngine
{
    /// <summary>A sound asset; a blank placeholder has length 0.</summary>
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        public float length { get; internal set; }
    }
}
