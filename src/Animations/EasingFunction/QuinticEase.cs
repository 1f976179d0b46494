using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class QuinticEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Fifth-power curve: t = 0.5 gives about 0.031.
            return t * t * t * t * t;
        }
    }
}
