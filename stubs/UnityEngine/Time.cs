// A plain stand-in for Unity's engine (UnityEngine), not the engine: Time, advanced 1/60 s a frame by EngineLoop.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaled;

        public static float timeScale { get; set; } = 1f;
        public static float time => (float)now;
        public static float deltaTime => timeScale / 60f;
        public static float unscaledDeltaTime => 1f / 60f;
        public static int frameCount { get; internal set; }
    }
}
