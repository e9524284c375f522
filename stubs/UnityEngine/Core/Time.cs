// Stand-in for Unity's UnityEngine.Time: a fixed 1/60 s per frame, so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;
        internal static double timeD, unscaledTimeD, timeSinceLevelLoadD;

        public static float time { get { return (float)timeD; } }
        public static float timeSinceLevelLoad { get { return (float)timeSinceLevelLoadD; } }
        /// <summary>
        /// Here this advances only by Step once a frame, whereas Unity's realtimeSinceStartup
        /// follows wall-clock time and can change within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledTimeD += Step;
            timeD += Step * timeScale;
            timeSinceLevelLoadD += Step * timeScale;
        }
    }
}
