using System;
using Assets.Sources.Scripts.Animations.EasingFunction;

namespace Assets.Sources.Scripts.Animations
{
    /// <summary>
    /// Base of the tweens that a Storyboard ticks. Each tick adds the frame time, waits out
    /// BeginTime, then raises Tick with the value of InternalTick.
    /// </summary>
    public abstract class SimpleAnimationBase
    {
        protected float _timeStateSec;
        protected float _durationSec;
        private float _beginTimeStateSec;
        private TimeSpan _duration;

        public TimeSpan BeginTime;
        public bool AutoReverse;
        public bool RepeatForever;
        public bool IsEnabled;
        public EasingFunctionBase EasingFunction;

        public event Action<object> Tick;

        /// <summary>
        /// Sets _durationSec too, so an InitAnimation that does not call base still sees it.
        /// </summary>
        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                _durationSec = (float) value.TotalSeconds;
            }
        }

        public virtual void InitAnimation()
        {
            _timeStateSec = 0;
            _beginTimeStateSec = 0;
        }

        protected abstract object InternalTick();

        public void OnTick(float seconds)
        {
            var beginTimeSec = (float) BeginTime.TotalSeconds;
            if (_beginTimeStateSec < beginTimeSec)
            {
                _beginTimeStateSec += seconds;
                if (_beginTimeStateSec < beginTimeSec)
                {
                    return;
                }
                // Only the part of the frame after BeginTime counts.
                seconds = _beginTimeStateSec - beginTimeSec;
            }
            _timeStateSec += seconds;
            var value = InternalTick();
            if (Tick != null)
            {
                Tick(value);
            }
        }
    }
}
