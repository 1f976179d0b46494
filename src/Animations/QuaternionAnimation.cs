using System;
using UnityEngine;

namespace Assets.Sources.Scripts.Animations
{
    /// <summary>
    /// Tweens a rotation by easing x, y, z and w separately. Intermediate values are not
    /// renormalized.
    /// </summary>
    public class QuaternionAnimation : SimpleAnimationBase
    {
        public Quaternion From;
        public Quaternion To;
        private float _dx;
        private float _dy;
        private float _dz;
        private float _dw;

        public override void InitAnimation()
        {            
            base.InitAnimation();
            _dx = To.x - From.x;
            _dy = To.y - From.y;
            _dz = To.z - From.z;
            _dw = To.w - From.w;
            IsEnabled = true;
            if (_timeStateSec > _durationSec || Math.Abs(_dx) + Math.Abs(_dy) + Math.Abs(_dz) + Math.Abs(_dw) <= 0)
            {
                IsEnabled = false;
            }
        }

        protected override object InternalTick()
        {            
            // At or past the end it returns exactly To. AutoReverse swaps the ends for one
            // backward pass, or keeps swapping with RepeatForever.
            if (_timeStateSec >= _durationSec)
            {
                Quaternion progress = To;
                
                if (AutoReverse)
                {
                    Quaternion fromcopy = From;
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
            var deltaFunction = EasingFunction.FunctionAndMode(_timeStateSec / _durationSec);
            // Component-wise interpolation. Progress 0.5 gives the midpoint of each component.
            return new Quaternion(From.x + _dx * deltaFunction, 
                                From.y + _dy * deltaFunction,
                                From.z + _dz * deltaFunction,
                                From.w + _dw * deltaFunction);
        }
    }
}
