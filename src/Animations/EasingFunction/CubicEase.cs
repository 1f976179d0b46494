using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class CubicEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Cube curve: t = 0.5 gives 0.125.
            return t * t * t;
        }
    }
}
