namespace Assets.Sources.Scripts.Animations
{
    /// <summary>
    /// Tweens a float. Tick receives the value boxed as object, so handlers cast it to float.
    /// </summary>
    public class DoubleAnimation : SimpleAnimationBase
    {
        private float _deltaValue;
        public float From;
        public float To;

        public override void InitAnimation()
        {
            base.InitAnimation();
            _deltaValue = To - From;
            IsEnabled = true;
            // Starts disabled when already past the duration or when From equals To, so a zero
            // change never ticks.
            if (_timeStateSec > _durationSec || From == To)
            {
                IsEnabled = false;
            }
        }

        protected override object InternalTick()
        {            
            // At or past the end it returns exactly To, not the eased value, so the last frame
            // lands on target.
            if (_timeStateSec >= _durationSec)
            {
                float progress = To;

                // Ends are swapped and the tween restarts backwards. Without RepeatForever this
                // happens once.
                if (AutoReverse)
                {
                    float fromcopy = From;
                    From = To;
                    To = fromcopy;
                    InitAnimation();
                    if (!RepeatForever)
                    {
                        AutoReverse = false;
                    }
                }
                else
                {
                    IsEnabled = false;
                    // Time is reset so the same animation can run again.
                    _timeStateSec = 0;                    
                }
                return progress;
            }
            return From+EasingFunction.FunctionAndMode(_timeStateSec/_durationSec) * _deltaValue;
        }
    }
}
