using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class QuadraticEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Square curve: half the time gives a quarter of the change.
            return t * t;
        }
    }
}
