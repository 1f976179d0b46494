using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class QuarticEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Fourth-power curve: t = 0.5 gives 0.0625.
            return t * t * t * t;
        }
    }
}
