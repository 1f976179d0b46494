using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Sources.Scripts.Animations.EasingFunction
{
    /// <summary>
    /// Base of the easing curves. Subclasses supply Function as an ease-in curve over [0, 1], and
    /// EasingMode picks how it is applied.
    /// </summary>
    public abstract class EasingFunctionBase
    {
        private EasingMode _easingMode;

        /// <summary>
        /// One shared table maps each mode to a combiner that wraps the subclass curve.
        /// </summary>
        private static readonly Dictionary<EasingMode, Func<float, Func<float,float>, float>> ModesMap = new Dictionary<EasingMode, Func<float, Func<float, float>, float>>
                                                                                                       {
                                                                                                           {EasingMode.EaseIn, EasingModes.EaseIn},
                                                                                                           {EasingMode.EaseOut, EasingModes.EaseOut},
                                                                                                           {EasingMode.EaseInOut, EasingModes.EaseInOut},
                                                                                                           {EasingMode.EaseOutIn, EasingModes.EaseOutIn},
                                                                                                       };

        protected abstract float Function(float timeProgress);

        protected EasingFunctionBase()
        {
        }

        /// <summary>
        /// If never set, this holds default(EasingMode). A mode missing from ModesMap makes
        /// FunctionAndMode throw KeyNotFoundException.
        /// </summary>
        public EasingMode EasingMode
        {
            get { return _easingMode; }
            set { _easingMode = value; }
        }

        /// <summary>
        /// Expects normalized time, elapsed / duration, in [0, 1].
        /// </summary>
        public float FunctionAndMode(float timeProgress)
        {            
            return ModesMap[EasingMode].Invoke(timeProgress, Function);
        }
    }
}
