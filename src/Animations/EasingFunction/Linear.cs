namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    public class Linear : EasingFunctionBase
    {
        protected override float Function(float timeProgress)
        {
            // Identity curve. Every mode maps it to constant speed.
            return timeProgress;
        }
    }
}
