/*
 * Starts the rewind effect: it restarts every line's move chain at its first step, plays the
 * rewind sound and blinks the play button.
 */
using System.Collections.Generic;
using Assets.Sources.Scripts.Controll;
using UnityEngine;
using System.Collections;

namespace Assets.Sources.Scripts.Rewind
{
    public class RewindController : MonoBehaviour
    {
        public UITexture PlayButton;

        public List<Lines_Animation> Lines = new List<Lines_Animation>();

        public void StartAnimation()
        {
            // The object is activated first because Unity cannot start a coroutine on an inactive
            // GameObject.
            gameObject.SetActive(true);
            foreach (var line in Lines)
            {
                line.Inited();
            }
            StartCoroutine(AnimationPlay());
            MainController.Instance.SoundFxContoll.PlayRewind();
        }

        /// <summary>
        /// Toggles the button at 0.2 s intervals, giving three visible flashes. It ends disabled
        /// after about one second.
        /// </summary>
        IEnumerator AnimationPlay()
        {
            PlayButton.enabled = true;
            yield return new WaitForSeconds(0.2f);
            PlayButton.enabled = false;
            yield return new WaitForSeconds(0.2f);
            PlayButton.enabled = true;
            yield return new WaitForSeconds(0.2f);
            PlayButton.enabled = false;
            yield return new WaitForSeconds(0.2f);
            PlayButton.enabled = true;
            yield return new WaitForSeconds(0.2f);
            PlayButton.enabled = false;
        }
    }
}
