// Stands in for Unity's Time: scaled and unscaled frame time, fixed step.
namespace UnityEngine
{
    public static class Time
    {
        static float deltaTimeField;
        internal static float fixedAccumulator;
        internal static bool inFixedStep;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : deltaTimeField; }
        }

        internal static void BeginFrame(float realDelta)
        {
            frameCount++;
            unscaledDeltaTime = realDelta;
            deltaTimeField = realDelta * timeScale;
            time += deltaTimeField;
        }
    }
}
