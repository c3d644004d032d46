// Stand-in for the Unity engine (UnityEngine): Time, advanced by EngineHost.Frame (realtimeSinceStartup is the wall clock).
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static float s_Time;
        private static float s_UnscaledTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_TimeScale = 1f;
        private static int s_FrameCount;

        public static float time { get { return s_Time; } }
        public static float timeSinceLevelLoad { get { return s_Time; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        // Inside FixedUpdate deltaTime is the fixed step, as in Unity.
        public static float deltaTime { get { return InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        internal static bool InFixedStep;
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        /// <summary>
        /// Unity smooths this value over recent frames; this stub returns the unsmoothed scaled
        /// delta of the last frame.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float fixedTime { get { return s_Time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Stored only: Advance never caps a frame's delta by it, unlike Unity, and
        /// captureFramerate below likewise has no effect.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get { return s_FrameCount; } }
        public static int captureFramerate { get; set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        // Real seconds since the program started; it runs on without frames.
        public static float realtimeSinceStartup
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        internal static void Restart()
        {
            s_Time = 0f;
            s_UnscaledTime = 0f;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
        }

        internal static void Advance(float delta)
        {
            if (delta < 0f)
            {
                delta = 0f;
            }
            s_UnscaledDeltaTime = delta;
            s_DeltaTime = delta * s_TimeScale;
            s_UnscaledTime += delta;
            s_Time += s_DeltaTime;
            s_FrameCount++;
        }
    }
}
