// Stand-in for UnityEngine.Time: each frame of Engine advances it by a fixed 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Unlike Unity's wall-clock value, this grows only by the fixed 1/60 s step in Advance, so
        /// it stays still within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = FrameSeconds;
        public static float fixedUnscaledDeltaTime { get { return FrameSeconds; } }
        /// <summary>
        /// Gives deltaTime unsmoothed, unlike Unity.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            frameCount = 0;
            scale = 1f;
            fixedDeltaTime = FrameSeconds;
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameSeconds;
            unscaledTime += FrameSeconds;
            realtimeSinceStartup += FrameSeconds;
            deltaTime = FrameSeconds * scale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void SceneLoaded() { timeSinceLevelLoad = 0f; }
    }
}
