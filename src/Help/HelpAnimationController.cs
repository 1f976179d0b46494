using System;
using Assets.Sources.Scripts.Animations;
using Assets.Sources.Scripts.Animations.EasingFunction;
using UnityEngine;

namespace Assets.Sources.Scripts.Help
{
    /// <summary>
    /// The tutorial hint: the hand slides from From to To and back until the hint is disabled.
    /// </summary>
    public class HelpAnimationController : MonoBehaviour
    {
        public GameObject Hint;
        public Transform Hand;
        public Vector3 From;
        public Vector3 To;

        private Storyboard _animationHand;

        public void StartAnimation()
        {
            Hint.SetActive(true);
            if (_animationHand != null)
            {
                _animationHand.Stop();
            }
            _animationHand = Hint.AddComponent<Storyboard>();
            Hand.localPosition = From;

            var animation = new Vector3Animation
            {
                Duration = TimeSpan.FromMilliseconds(1000),
                From = From,
                To = To,
                BeginTime = TimeSpan.FromMilliseconds(0),
                AutoReverse = true,
                RepeatForever = true,
            };
            animation.EasingFunction = new QuadraticEase();
            animation.EasingFunction.EasingMode = EasingMode.EaseInOut;
            animation.Tick += value => { Hand.localPosition = (Vector3) value; };

            _animationHand.Children.Add(animation);
            _animationHand.Begin();
        }

        public void DisableAnimation()
        {
            if (_animationHand != null)
            {
                _animationHand.Stop();
            }
            Hint.SetActive(false);
        }
    }
}
