// Stand-in for Unity's UnityEngine.Screen (plain C# replacement, not Unity).
namespace UnityEngine
{
    // A portrait phone screen of 1080 x 1920 pixels.
    public sealed class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
