using System.Collections;
using UnityEngine;

namespace Assets.Sources.Scripts.Buttons
{
    /// <summary>
    /// Blinks its normal texture on a cycle, shows the pressed texture while held, and restarts the
    /// blink on release.
    /// </summary>
    public class ButtonPlus : ChangeTextureButtons
    {       
        private IEnumerator _animationButton;
        protected override void OnPress(bool isPressed)
        {
            // Base runs with false so it clears FrameEnable and restores the normal texture. The
            // pressed texture is set below instead.
            base.OnPress(false);
            if (isPressed)
            {
                if (_animationButton != null)
                {
                    StopCoroutine(_animationButton);
                    _animationButton = null;
                    // The blink may have stopped in a hidden phase, so the widget is re-enabled to
                    // show the pressed texture.
                    TextureBg.enabled = true;
                }
                TextureBg.mainTexture = TexturePressed;
            }    
            else
            {
                if (_animationButton != null)
                {
                    StopCoroutine(_animationButton);
                }
                // Release restarts the cycle from its start rather than resuming it.
                _animationButton = AnimationButton();
                StartCoroutine(_animationButton);
            }
        }

        protected override void LoadBg(string sufix)
        {
            base.LoadBg(sufix);
        }

        protected override void Start()
        {
            base.Start();
            if (_animationButton != null)
            {
                StopCoroutine(_animationButton);
            }
            _animationButton = AnimationButton();
            StartCoroutine(_animationButton);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Stops the blink. OnEnable does not restart it; the next release or Start does.
            StopAllCoroutines();
        }

        /// <summary>
        /// Each loop restores the normal texture, blinks twice in 0.2 s steps (0.8 s), then stays
        /// shown 3.5 s: about 4.3 s per loop.
        /// </summary>
        private IEnumerator AnimationButton()
        {
            while (true)
            {
                TextureBg.mainTexture = TextureNormal;
                TextureBg.enabled = true;
                yield return new WaitForSeconds(0.2f);
                TextureBg.enabled = false;
                yield return new WaitForSeconds(0.2f);
                TextureBg.enabled = true;
                yield return new WaitForSeconds(0.2f);
                TextureBg.enabled = false;
                yield return new WaitForSeconds(0.2f);
                TextureBg.enabled = true;
                yield return new WaitForSeconds(3.5f);                      
            }            
        }
    }
}
