using UnityEngine;

namespace Assets.Sources.Scripts.Animations
{
    /// <summary>
    /// Tweens a Vector2. Tick receives the value boxed as object.
    /// </summary>
    public class Vector2Animation : SimpleAnimationBase
    {
        public Vector2 From;
        public Vector2 To;
        private Vector2 _deltaValue;
        
        public override void InitAnimation()
        {
            base.InitAnimation();
            _deltaValue = To - From;
            IsEnabled = true;
            // Starts disabled when already past the duration or when From equals To.
            if (_timeStateSec > _durationSec || _deltaValue.magnitude <= 0)
            {
                IsEnabled = false;
            }
        }

        protected override object InternalTick()
        {            
            // The end frame is exactly To. AutoReverse runs backwards once, or forever with
            // RepeatForever.
            if (_timeStateSec >= _durationSec)
            {
                Vector2 progress = To;
                
                if (AutoReverse)
                {
                    Vector2 fromcopy = From;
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
                    // Time is reset so the animation can be restarted.
                    _timeStateSec = 0;
                }
                return progress;
            }
            // One eased fraction scales the whole delta, so the path is the straight line through
            // From and To.
            return From+EasingFunction.FunctionAndMode(_timeStateSec/_durationSec) * _deltaValue;
        }
    }
}
