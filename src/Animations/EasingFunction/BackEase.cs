namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class BackEase : EasingFunctionBase
    {
        protected override float Function(float t)
        {
            // Overshoot curve that dips below 0 first: f(0.5) ≈ -0.09, f(1) = 1.
            return t * t * ((2.70158f * t) - 1.70158f);
        }
    }
}
