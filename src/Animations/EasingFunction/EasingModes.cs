using System;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public static class EasingModes
    {
        public static float EaseIn(float timeProgress, Func<float, float> function)
        {
            return function.Invoke(timeProgress);
        }

        public static float EaseOut(float timeProgress, Func<float, float> function)
        {
            // Mirrored curve, 1 - f(1 - t). Quadratic at t = 0.25 gives 1 - 0.5625 = 0.4375.
            return 1 - function.Invoke(1 - timeProgress);
        }

        public static float EaseInOut(float timeProgress, Func<float, float> function)
        {
            // The first half runs EaseIn at double speed into [0, 0.5], and the second half runs
            // EaseOut into [0.5, 1]. Quadratic at t = 0.25 gives 0.125.
            if (timeProgress < 0.5f)
            {
                return 0.5f*EaseIn(timeProgress*2, function);
            }
            return 0.5f + 0.5f * EaseOut((timeProgress - 0.5f) * 2, function);
        }

        public static float EaseOutIn(float timeProgress, Func<float, float> function) 
        {
            // Same split as EaseInOut, in the opposite order.
            if ( timeProgress < 0.5f ) 
            {
                return 0.5f*EaseOut(timeProgress*2, function);
            }
            return 0.5f+0.5f*EaseIn((timeProgress-0.5f)*2, function);
        }
    }
}
