using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class ExponentialEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // 2^(10(t - 1)) is about 0.001 at t = 0, so 0 is forced here.
            if (t == 0) return 0;
            t -= 1;
            return Mathf.Pow(2, 10*t);
        }
    }
}
