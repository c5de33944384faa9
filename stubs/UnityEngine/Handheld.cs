// Stand-in for Unity's UnityEngine.Handheld (plain C# replacement, not Unity; no device).
namespace UnityEngine
{
    public class Handheld
    {
        /// <summary>There is no motor to run; the request is logged.</summary>
        public static void Vibrate()
        {
            Debug.Log("Handheld: vibrate");
        }
    }
}
