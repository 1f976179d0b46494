using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Sources.Scripts.Animations
{
    /// <summary>
    /// Advances its children each frame by Time.deltaTime and raises Completed once none is still
    /// enabled.
    /// </summary>
    public class Storyboard : MonoBehaviour
    {        
        public bool IsEnabled;
        public List<SimpleAnimationBase> Children = new List<SimpleAnimationBase>();
        public bool IsDestroyOnStop = true;

        public event EventHandler Completed;

        protected virtual void OnCompleted()
        {
            var handler = Completed;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only children added before Begin are initialized.
        /// </summary>
        public void Begin()
        {
            IsEnabled = true;
            foreach (var animationBase in Children)
            {
                animationBase.InitAnimation();
            }
        }

        private void Update()
        {
            if(!IsEnabled)
            {
                return;
            }
            // Stays true only if every child has already finished. Finished children are no longer
            // ticked.
            var animatorEnd = true;
            foreach (var animationbase in Children)
            {
                if (animationbase.IsEnabled)
                {
                    animatorEnd = false;
                    animationbase.OnTick(Time.deltaTime);                    
                }
            }
            // Completed is raised before the component is destroyed. This path destroys it
            // regardless of IsDestroyOnStop.
            if (animatorEnd)
            {
                IsEnabled = false;
                OnCompleted();
                NGUITools.Destroy(this);
            }
        }

        /// <summary>
        /// Stop never raises Completed.
        /// </summary>
        public void Stop()
        {
            IsEnabled = false;
            if (IsDestroyOnStop)
            {
                NGUITools.Destroy(this);
            }
        }
    }
}
