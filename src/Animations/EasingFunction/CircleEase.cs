using System;
using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class CircleEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Quarter circle. t must stay in [0, 1]; outside it Sqrt gets a negative and returns
            // NaN.
            return 1.0f - (float) Math.Sqrt(1 - t * t);
        }
    }
}
