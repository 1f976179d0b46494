using UnityEngine;

namespace Assets.Sources.Scripts.Animations
{
    /// <summary>
    /// Tweens a Vector4. Tick receives the value boxed as object.
    /// </summary>
    public class Vector4Animation : SimpleAnimationBase
    {
        public Vector4 From;
        public Vector4 To;
        private Vector4 _deltaValue;
        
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
                Vector4 progress = To;
                
                if (AutoReverse)
                {
                    Vector4 fromcopy = From;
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
