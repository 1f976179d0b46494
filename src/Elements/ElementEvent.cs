/*
 * Base for tappable scene elements that react once per Init. Init restores the first sprite and
 * re-arms the element, and the first press afterwards fires OnPressEvent, swaps to the second
 * sprite and calls PlaySound, which subclasses override.
 */
#region Using

using System;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Elements
{
    public class ElementEvent : MonoBehaviour
    {
        public Action OnPressEvent;

        public string SpriteFirstName;
        public string SpriteSecondName;
        public UISprite SpriteObj;

        private bool _used;

        public void Init()
        {
            _used = false;
            SpriteObj.spriteName = SpriteFirstName;
        }

        /// <summary>
        /// Presses are ignored during an explosion, and releases (press false) do nothing.
        /// </summary>
        protected virtual void OnPress(bool press)
        {
            if (MainController.Instance.ExplosionStarted
                || _used)
            {
                return;
            }

            if (press)
            {
                _used = true;
                if (OnPressEvent != null)
                {
                    OnPressEvent();
                }

                SpriteObj.spriteName = SpriteSecondName;
                PlaySound();
            }
        }

        protected virtual void PlaySound()
        {
        }
    }
}
