// Stand-in for Unity's UnityEngine.Time (plain C# replacement, not Unity): clocks advanced by UnityHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, fixedNow, realtimeNow;
        internal static float delta, unscaledDelta, scale = 1f;
        internal static bool inFixedStep;

        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }

        public static float unscaledDeltaTime { get { return unscaledDelta; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float realtimeSinceStartup { get { return (float)realtimeNow; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        /// <summary>
        /// Unity's Time.frameCount is public, while this stub makes it internal.
        /// </summary>
        internal static int frameCount { get; set; }

        internal static void Reset()
        {
            now = fixedNow = realtimeNow = 0;
            delta = unscaledDelta = 0f;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
            frameCount = 0;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            realtimeNow += dt;
            // Unity caps deltaTime at Time.maximumDeltaTime, but this stub scales and adds every
            // dt uncapped.
            delta = dt * scale;
            now += delta;
        }
    }
}
