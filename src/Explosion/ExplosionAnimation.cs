/*
 * Plays a timed explosion effect at a given position. StartExplosion moves the object there and
 * runs a coroutine that shows the Boom textures one at a time, flashes the White and Black
 * overlays, reveals the crater and starts every smoke element. After a one-second pause the
 * coroutine calls EndExplosion. DisabledElements hides all of these parts again, and
 * ShiftAnimation moves the whole effect by a delta.
 */
#region Using

using System.Collections;
using System.Collections.Generic;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Explosion
{
    public class ExplosionAnimation : MonoBehaviour
    {
        public UITexture White;
        public UITexture Black;
        public UITexture Boom1;
        public UITexture Boom2;
        public UITexture Boom3;
        public UITexture Boom4;
        public GameObject Crater;
        public GameObject Boot;
        public List<SmokeElement> Smokes = new List<SmokeElement>();

        /// <summary>
        /// Invoked when the explosion sequence ends; if it is null, nothing is called.
        /// </summary>
        public System.Action EndExplosion;

        public void StartExplosion(Vector3 position)
        {
            gameObject.transform.position = position;
            StartCoroutine(AnimationBoom(position));
        }

        /// <summary>
        /// The frame waits add up to 0.02 + 0.03 + 0.03 + 0.03 + 0.02 + 0.02 + 0.02 + 1 = 1.17
        /// seconds of scaled game time.
        /// </summary>
        private IEnumerator AnimationBoom(Vector3 position)
        {
            Boom1.enabled = false;
            Boom2.enabled = false;
            Boom3.enabled = false;
            Boom4.enabled = false;
            MainController.Instance.SoundFxContoll.PlayBoom();
            Crater.SetActive(false);
            Boot.SetActive(false);
            yield return new WaitForSeconds(0.02f);
            Boom1.enabled = true;
            Boom2.enabled = false;
            Boom3.enabled = false;
            Boom4.enabled = false;
            yield return new WaitForSeconds(0.03f);
            // Both overlays appear together; White goes away after 0.03 seconds and Black stays
            // 0.03 seconds longer.
            White.gameObject.SetActive(true);
            Black.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.03f);
            White.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.03f);
            Black.gameObject.SetActive(false);
            Crater.SetActive(true);
            Boom1.enabled = false;
            Boom2.enabled = true;
            Boom3.enabled = false;
            Boom4.enabled = false;
            yield return new WaitForSeconds(0.02f);
            Boom1.enabled = false;
            Boom2.enabled = false;
            Boom3.enabled = true;
            Boom4.enabled = false;
            yield return new WaitForSeconds(0.02f);
            Boom1.enabled = false;
            Boom2.enabled = false;
            Boom3.enabled = false;
            Boom4.enabled = true;
            // Smoke starts together with the last Boom frame.
            StartSmokes(position);
            yield return new WaitForSeconds(0.02f);
            Boom1.enabled = false;
            Boom2.enabled = false;
            Boom3.enabled = false;
            Boom4.enabled = false;

            yield return new WaitForSeconds(1f);

            if (EndExplosion != null)
            {
                EndExplosion();
            }
        }

        /// <summary>
        /// Adds the delta to the local position, the same way the trees and records are shifted.
        /// </summary>
        public void ShiftAnimation(Vector3 delta)
        {
            gameObject.transform.localPosition += delta;
        }

        /// <summary>
        /// Hides the crater, the boot, all four Boom textures, both overlays and every smoke
        /// element.
        /// </summary>
        public void DisabledElements()
        {
            Crater.SetActive(false);
            Boot.SetActive(false);
            Boom1.enabled = false;
            Boom2.enabled = false;
            Boom3.enabled = false;
            Boom4.enabled = false;
            White.gameObject.SetActive(false);
            Black.gameObject.SetActive(false);

            foreach (var so in Smokes)
            {
                so.gameObject.SetActive(false);
            }
        }

        private void StartSmokes(Vector3 position)
        {
            foreach (var so in Smokes)
            {
                so.StartAnimation(position);
            }
        }
    }
}
