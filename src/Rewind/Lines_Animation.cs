/*
 * Plays a list of straight-line moves on this object one after another, each as a fresh Storyboard
 * component whose Completed event starts the next. Subclasses fill Animations in Inited and then
 * call ShiftAnimation. ShiftAnimation plays the step at IndexAnimation and advances the index when
 * that step completes. After the last step no further step starts.
 */
using System;
using System.Collections.Generic;
using Assets.Sources.Scripts.Animations;
using Assets.Sources.Scripts.Animations.EasingFunction;
using UnityEngine;

namespace Assets.Sources.Scripts.Rewind
{
    public class Lines_Animation : MonoBehaviour
    {
        /// <summary>
        /// Only one Storyboard is kept at a time; the previous one is destroyed before each step
        /// adds its own.
        /// </summary>
        private Storyboard _animationShift;

        [HideInInspector]
        public List<TypeLines> Animations = new List<TypeLines>();

        public int IndexAnimation;

        public virtual void Inited()
        {
        }

        /// <summary>
        /// Requires IndexAnimation to lie within Animations. An empty list or an out-of-range index
        /// makes the first read throw.
        /// </summary>
        public void ShiftAnimation()
        {
            var from = Animations[IndexAnimation].From;
            var to = Animations[IndexAnimation].To;
            var time = Animations[IndexAnimation].Time;
            var autoReverse = Animations[IndexAnimation].AutoReverse;


            if (_animationShift != null)
            {
                Destroy(_animationShift);
            }
            _animationShift = gameObject.AddComponent<Storyboard>();
            gameObject.transform.position = from;


            var xx = new Vector3Animation
            {
                AutoReverse = autoReverse,
                Duration = TimeSpan.FromMilliseconds(time),
                From = from,
                To = to,
                BeginTime = TimeSpan.FromMilliseconds(0),
            };
            xx.EasingFunction = new Linear();
            xx.EasingFunction.EasingMode = EasingMode.EaseIn;

            xx.Tick += value => { gameObject.transform.localPosition = (Vector3)value; };
            _animationShift.Completed += (sender, e) =>
            {
                IndexAnimation++;
                if (IndexAnimation < Animations.Count)
                {
                    ShiftAnimation();
                    return;
                }
            };
            _animationShift.Children.Add(xx);
            _animationShift.Begin();
        }
    }
}
