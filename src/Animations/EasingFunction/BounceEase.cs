using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class BounceEase : EasingFunctionBase
    {
        protected override float Function(float timeProgress)
        {
            // Bounce-out is evaluated on 1 - t and subtracted from 1, so f(0) = 0 and f(1) = 1,
            // with bounces near the start.
            float t = 1 - timeProgress;

            // Four parabolic pieces split at 1/2.75, 2/2.75 and 2.5/2.75.
            if (t < 1.0f/2.75f)
            {
                return 1f - 7.5625f*t*t;
            }

            if (t < 2.0f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 1 - (7.5625f*t*t + .75f);
            }

            if (t < 2.5/2.75)
            {
                t -= 2.25f/2.75f;
                return 1f - (7.5625f*t*t + .9375f);
            }

            t -= 2.625f/2.75f;
            return 1f - (7.5625f*t*t + .984375f);
        }
    }
}
