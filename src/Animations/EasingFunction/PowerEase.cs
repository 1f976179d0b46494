using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class PowerEase : EasingFunctionBase
    {
        public float Power { get; set; }
        protected override float Function(float t)
        {
            // Power is 0 until set, and Pow(t, 0) is 1 for every t.
            return Mathf.Pow(t, Power);
        }
    }
}
