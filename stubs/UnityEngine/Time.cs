// Stand-in for UnityEngine.Time (Unity engine API): the Engine advances it by a fixed step a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_FixedTime;
        internal static bool s_InFixed;
        internal static float s_FrameDelta = 0.02f;

        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float time => (float)(s_InFixed ? s_FixedTime : s_Time);
        public static float fixedTime => (float)s_FixedTime;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_FrameDelta * timeScale;
        public static float unscaledDeltaTime => s_FrameDelta;
        public static float unscaledTime => (float)s_Unscaled;
        public static double unscaledTimeAsDouble => s_Unscaled;
        /// <summary>
        /// This is the same stepped unscaled clock in this stub, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static float timeSinceLevelLoad => (float)(s_Time - Engine.s_LevelLoadTime);
    }
}
