using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class ElasticEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Returns exactly 1 at the end instead of the float result of the sine.
            if (t == 1) return 1;

            float period = 0.3f;
            float s = period/4f;

            float postFix;
            t -= 1;
            postFix = Mathf.Pow(2, 10*t);

            // Oscillation with period 0.3 whose amplitude grows as 2^(10(t - 1)). The phase is
            // shifted by a quarter period.
            return -(postFix*Mathf.Sin(((t - s))*(Mathf.PI*2)/period));
        }
    }
}
