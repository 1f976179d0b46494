using System;
using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class SineEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Quarter cosine, 0 at t = 0 and 1 at t = 1. t = 0.5 gives about 0.29.
            return (1 - (float)Math.Cos(t * (Math.PI / 2)));
        }
    }
}
