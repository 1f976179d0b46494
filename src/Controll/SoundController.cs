/*
 * Plays the game's sound effects and controls the music volume. Each Play method plays its effect
 * only while FxControll.GetValue() returns true, and the two toggle methods start or stop the
 * music and effect sources to match their settings. Music volume comes from one of three paths: a
 * direct value, a distance-based fade that InitMusic resets, or a one-second Storyboard animation
 * that feeds its ticks back into MusicVolumeByValue.
 */
#region Using

using System;
using Assets.Sources.Scripts.Animations;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class SoundController : MonoBehaviour    
    {
        public AudioSource MusicSource;
        public AudioSource FxSource;

        public AudioSource FxRewind;
        public AudioSource FxBoom;
        public AudioSource FxSnowStep1;
        public AudioSource FxSnowStep2;
        public AudioSource FxSnowMan;
        public AudioSource FxIce;
        public AudioSource FxBall;
        public AudioSource FxAchivement;
        public AudioSource FxConfeti;
        public AudioSource FxRecord;

        /// <summary>
        /// Distance at which the distance fade ends; InitMusic sets it to twice the screen height.
        /// </summary>
        private float _distance;
        /// <summary>
        /// Once true, MusicVolumeByDistance stops changing the volume until InitMusic clears it.
        /// </summary>
        private bool _constVolume;
        private Storyboard _animatinMusic;
        /// <summary>
        /// Which footstep source plays next; it starts false, so the first step uses FxSnowStep2.
        /// </summary>
        private bool _step1;

        public void PlayBoom()
        {
            if (FxControll.GetValue())
            {
                FxBoom.Play();
            }
        }

        public void PlayBall()
        {
            if (FxControll.GetValue())
            {
                FxBall.Play();
            }
        }

        public void PlayRecord()
        {
            if (FxControll.GetValue())
            {
                FxRecord.Play();
            }
        }

        public void PlayIce()
        {
            if (FxControll.GetValue())
            {
                FxIce.Play();
            }
        }

        public void PlayAchivement()
        {
            if (FxControll.GetValue())
            {
                FxAchivement.Play();
            }
        }

        public void PlaySnowMan()
        {
            if (FxControll.GetValue())
            {
                FxSnowMan.Play();
            }
        }

        public void PlayConfeti()
        {
            if (FxControll.GetValue())
            {
                FxConfeti.Play();
            }
        }

        public void PlayRewind()
        {
            if (FxControll.GetValue())
            {
                FxRewind.Play();
            }
        }

        public void PlaySnowStep()
        {
            if (FxControll.GetValue())
            {
                if (_step1)
                {
                    FxSnowStep1.Play();
                }
                else
                {
                    FxSnowStep2.Play();
                }

                // Alternates the two step clips; the flag changes only when effects are on.
                _step1 = !_step1;
            }

        }

        public void MusicToogle()
        {
            var value = MusicControll.GetValue();
            if (value)
            {
                // Starts the music only if it is not already playing, so repeated toggles don't
                // restart it from the beginning.
                if (!MusicSource.audio.isPlaying)
                {
                    MusicSource.audio.Play();
                }
            }
            else
            {
                MusicSource.audio.Stop();
            }
        }

        public void FxToogle()
        {
            var value = FxControll.GetValue();
            if (value)
            {
                if (!FxSource.audio.isPlaying)
                {
                    FxSource.audio.Play();
                }
            }
            else
            {
                FxSource.audio.Stop();
            }
        }

        public void InitMusic()
        {
            _distance = Screen.height*2;
            _constVolume = false;
        }

        public void MusicVolumeByValue(float value)
        {
            // Modulo 1 keeps only the fractional part, so 0.4 stays 0.4 while 1.0 becomes 0.
            MusicSource.volume = value%1;
        }

        public void MusicVolumeByDistance(float distanceValue)
        {
            if (_constVolume)
            {
                return;
            }

            // With a screen height of 800, _distance is 1600. Distance 400 gives (1600 − 400) /
            // 1600 × 0.2 = 0.15, and distance 0 gives 0.2. At 1600 or more the volume is 0.15 and
            // locked.
            distanceValue = Mathf.Abs(distanceValue);
            var value = 0.15f;
            if (distanceValue < _distance)
            {
                value = (_distance - distanceValue)/_distance*0.2f;
            }
            else
            {
                _constVolume = true;
            }

            // In that example, any distance above 1440 makes the formula drop under 0.02, so the
            // volume is clamped to 0.02 and locked.
            if (value < 0.02f)
            {
                value = 0.02f;
                _constVolume = true;
            }


            MusicSource.volume = value%1;
        }

        public void AnimationMusic(float to)
        {
            var from = MusicSource.volume;
            to = to%1;

            // Only one music animation runs at a time: the previous Storyboard component is
            // destroyed before a new one is added.
            if (_animatinMusic != null)
            {
                Destroy(_animatinMusic);
            }

            _animatinMusic = gameObject.AddComponent<Storyboard>();

            var doubleAnimation = new DoubleAnimation
                                      {
                                          Duration = TimeSpan.FromMilliseconds(1000),
                                          From = from,
                                          To = to,
                                          BeginTime = TimeSpan.FromMilliseconds(0)
                                      };

            doubleAnimation.EasingFunction = new Assets.Sources.Scripts.Animations.EasingFunction.Linear();
            doubleAnimation.EasingFunction.EasingMode = EasingFunction.EasingMode.EaseIn;

            // Each tick writes the animated value into the volume, moving from the current volume
            // to the target over 1000 ms.
            doubleAnimation.Tick += value => { MusicVolumeByValue((float) value); };
            _animatinMusic.Children.Add(doubleAnimation);
            _animatinMusic.Begin();
        }
    }
                      
}
