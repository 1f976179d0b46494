using Assets.Sources.Scripts.Animations;
using Assets.Sources.Scripts.Animations.EasingFunction;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

namespace Assets.Sources.Scripts.Boot
{
    /// <summary>
    /// A boot print and its label. Fade, scale and shift each use their own Storyboard, so starting
    /// one replaces only that kind.
    /// </summary>
    public class BootObject : MonoBehaviour
    {
        public UISprite BootText;
        public UISprite BootTrack;
        private Storyboard _animatinHide;
        private Storyboard _scaleAnimation;
        private Storyboard _animatiomShift;
        public bool Used;
        
        public void Show(int depth)
        {
            // Used is set here and cleared by Raise. Hide does nothing while it is set.
            Used = true;
            // Running fade and shift tweens are stopped so they cannot overwrite the color and
            // position reset below.
            if (_animatinHide != null)
            {
                _animatinHide.Stop();
            }
            if (_animatiomShift != null)
            {
                _animatiomShift.Stop();
            }
            BootTrack.depth = depth;
            gameObject.SetActive(true);

            // The sprites stay active but undrawn, so later tweens still run on them.
            if (MainController.Instance.NoBootTrack())
            {                
                BootTrack.enabled = false;
                BootText.enabled = false;                
            }
            else
            {
                BootTrack.enabled = true;
                BootText.enabled = true;                
            }
            // Resets to the first sprite pair at full opacity, unit scale and origin, undoing what
            // Raise and the fades left.
            BootTrack.spriteName = "BootTrack1";
            BootText.spriteName = "Boot1";
            BootText.transform.localScale = Vector3.one;
            BootText.color = Color.white;
            BootTrack.color = Color.white;
            BootText.transform.localPosition = Vector3.zero;
            // A short pop: scale goes from 1.1 down to 1 over 100 ms.
            AnimatiomScale(1.1f , 1, 100);
        }        

        public void Hide()
        {
            if (Used)
            {
                return;
            }
            // Only the track fades, over 2 s.
            HideAnimation(BootTrack, 2000);
        }
        
        private void HideAnimation(UISprite spriteObj, float time)
        {
            var fromAlpha = 1f;
            var toAlpha = 0f;
            
            // The previous fade is removed first; otherwise two Storyboards would write the same
            // sprite's alpha each frame.
            if (_animatinHide != null)
            {
                Destroy(_animatinHide);
            }
            _animatinHide = gameObject.AddComponent<Storyboard>();

            // The start alpha is applied immediately so no frame shows the old value.
            spriteObj.color = new Color(1, 1, 1, fromAlpha);      
            var doubleAlphaAnimation = new DoubleAnimation
                                       {
                                           Duration = System.TimeSpan.FromMilliseconds(time),
                                           From = fromAlpha,
                                           To = toAlpha,
                                           BeginTime = System.TimeSpan.FromMilliseconds(0),
                                       };

            doubleAlphaAnimation.EasingFunction = new Linear();
            doubleAlphaAnimation.EasingFunction.EasingMode = EasingMode.EaseIn;

            doubleAlphaAnimation.Tick += value =>
                                         {
                                             // The tint is forced to white; only alpha animates.
                                             spriteObj.color = new Color(1, 1, 1, (float)value);
                                         };
            
            _animatinHide.Children.Add(doubleAlphaAnimation);
            _animatinHide.Begin();
        }
        
        /// <summary>
        /// Switches to the second sprite pair, then fades the label over 0.5 s, grows it to 1.1
        /// over 0.4 s and lifts it by 20% of its height over 0.5 s. A height of 50 gives a rise of
        /// 10.
        /// </summary>
        public void Raise()
        {
            Used = false;
            BootTrack.spriteName = "BootTrack2";
            BootText.spriteName = "Boot2";
            HideAnimation(BootText, 500);
            
            AnimatiomScale(1 , 1.1f, 400);
            AnimatiomShift(Vector3.zero, new Vector3(0, BootText.height*0.2f, 0), 500);
        }    
                
        private void AnimatiomScale(float from, float to, float time)
        {
            // An earlier scale tween is destroyed so only one writes the label's scale.
            if (_scaleAnimation != null)
            {
                Destroy(_scaleAnimation);
            }            
            _scaleAnimation = gameObject.AddComponent<Storyboard>();
            // The start scale is applied immediately rather than on the first tick.
            BootText.transform.localScale = Vector3.one * from;
            var doubleAlphaAnimation = new DoubleAnimation
            {
                Duration = System.TimeSpan.FromMilliseconds(time),
                From = from,
                To = to,
                BeginTime = System.TimeSpan.FromMilliseconds(0),
            };

            doubleAlphaAnimation.EasingFunction = new Linear();
            doubleAlphaAnimation.EasingFunction.EasingMode = EasingMode.EaseIn;

            doubleAlphaAnimation.Tick += value =>
            {
                BootText.transform.localScale = Vector3.one*(float)value;
            };

            _scaleAnimation.Children.Add(doubleAlphaAnimation);
            _scaleAnimation.Begin();            
        }
        
        private void AnimatiomShift(Vector3 from, Vector3 to, float time)
        {
            // An earlier shift tween is destroyed so only one writes the label's position.
            if (_animatiomShift != null)
            {
                Destroy(_animatiomShift);
            }
            _animatiomShift = gameObject.AddComponent<Storyboard>();
            BootText.transform.localPosition = from;
            var doubleAlphaAnimation = new Vector3Animation
            {
                Duration = System.TimeSpan.FromMilliseconds(time),
                From = from,
                To = to,
                BeginTime = System.TimeSpan.FromMilliseconds(0),
            };

            doubleAlphaAnimation.EasingFunction = new Linear();
            doubleAlphaAnimation.EasingFunction.EasingMode = EasingMode.EaseIn;

            doubleAlphaAnimation.Tick += value =>
            {
                BootText.transform.localPosition = (Vector3) value;
            };

            _animatiomShift.Children.Add(doubleAlphaAnimation);
            _animatiomShift.Begin();
        }
    }
}
