/*
 * Places footprint sprites for up to two fingers at once, drawn from a pool of 16 prefab instances
 * that CreateBoots must build before anything else runs. A placement request from AnimationStarted
 * is queued so only one StartedIe runs at a time; it claims a free finger slot, picks the foot
 * side opposite the other finger's, and takes the next pooled boot in ring order. AnimationEnded
 * frees slots by finger ID and raises their boots. Draw depth rises by one per print and is
 * shifted back once it passes 100.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Sources.Scripts.Boot;
using UnityEngine;


namespace Assets.Sources.Scripts.Controll
{
    /// <summary>
    /// A finger slot: ID is the finger holding it, and a null ID marks the slot as free.
    /// </summary>
    public class BootType
    {
        public int? ID;
        public BootObject BootObject;
    }

    public class BootsController : MonoBehaviour
    {

        /// <summary>
        /// Depth starts at 25 per round; once it exceeds 100, CalculateIndexDepth lowers it and
        /// every track by 75.
        /// </summary>
        private const int MaxIndexDepth = 100;
        private const int MinIndexDepth = 25;
        private const int CountBoots = 16;
        public BootObject BootPrefab;
        public Transform BootContainer;

        private readonly BootType _firstBoot = new BootType();
        private readonly BootType _secondBoot = new BootType();
        private bool _rightFirst;
        private bool _rightSecond;
        private int _calcutateIndexDepth;
        private bool _inited;
        private readonly List<BootObject> _boots = new List<BootObject>();
        private int _currentIndex;
        private int _indexDepht = 5;

        /// <summary>
        /// Runs only once, guarded by _inited; every boot is parked off screen at local x 4000
        /// under the container.
        /// </summary>
        public void CreateBoots()
        {
            if (_inited)
            {
                return;
            }

            _inited = true;
            _calcutateIndexDepth = 75;
            _indexDepht = MinIndexDepth;
            _currentIndex = 0;
            for (var i = 0; i < CountBoots; i++)
            {
                var bootObject = Instantiate(BootPrefab) as BootObject;
                bootObject.transform.parent = BootContainer;
                bootObject.transform.localScale = Vector3.one;
                bootObject.transform.localPosition = new Vector3(4000, 0, 0);
                bootObject.transform.localEulerAngles = Vector3.zero;
                _boots.Add(bootObject);
            }
        }

        /// <summary>
        /// Indexes all 16 pool entries, so it must follow CreateBoots. It resets depth and
        /// positions but leaves the ring index and the track depths as they are.
        /// </summary>
        public void InitNewParam()
        {
            _indexDepht = MinIndexDepth;
            for (var i = 0; i < CountBoots; i++)
            {
                _boots[i].transform.localPosition = new Vector3(4000, 0, 0);
            }
        }

        public void AnimationEnded()
        {
            if (_firstBoot.ID != null)
            {
                _firstBoot.ID = null;
                _firstBoot.BootObject.Raise();
            }
            if (_secondBoot.ID != null)
            {
                _secondBoot.ID = null;
                _secondBoot.BootObject.Raise();
            }
        }

        /// <summary>
        /// Frees at most one slot, checking the first slot before the second; an unknown finger ID
        /// changes nothing.
        /// </summary>
        public void AnimationEnded(int fingerID)
        {
            if (_firstBoot.ID != null && _firstBoot.ID == fingerID)
            {
                _firstBoot.ID = null;
                _firstBoot.BootObject.Raise();
            }
            else if (_secondBoot.ID != null && _secondBoot.ID == fingerID)
            {
                _secondBoot.ID = null;
                _secondBoot.BootObject.Raise();
            }
        }

        public void AnimationShift(Vector3 delta)
        {
            foreach (var boot in _boots)
            {
                boot.transform.localPosition += delta;
            }
        }


        /// <summary>
        /// Hides the boot four places ahead in the ring, so recycled prints vanish before reuse:
        /// with 16 boots and index 14, (14 + 4) % 16 = 2 is hidden.
        /// </summary>
        private void HideLastElement(int currentIndex)
        {
            var last = Mathf.Abs(currentIndex + 4) % _boots.Count;
            _boots[last].Hide();
        }

        /// <summary>
        /// Rebases depth if needed, plays the step sound, takes the boot at the ring index, hides
        /// the element ahead, advances the index with wraparound, then places, mirrors and shows
        /// the boot at the current depth.
        /// </summary>
        private BootObject InitBoot(Vector3 position, bool right)
        {
            if (_indexDepht > MaxIndexDepth)
            {
                CalculateIndexDepth();
            }
            MainController.Instance.SoundFxContoll.PlaySnowStep();

            BootObject boot = null;
            boot = _boots[_currentIndex];
            // Only one step is skipped: if the next boot is also Used it is taken anyway.
            if (boot.Used)
            {
                _currentIndex++;
                if (_currentIndex >= _boots.Count)
                {
                    _currentIndex = 0;
                }
                boot = _boots[_currentIndex];
            }
            HideLastElement(_currentIndex);
            _currentIndex++;
            if (_currentIndex >= _boots.Count)
            {
                _currentIndex = 0;
            }

            boot.gameObject.transform.position = position;
            // A negative x scale mirrors the print into the right foot.
            boot.gameObject.transform.localScale = right ? new Vector3(-1f, 1f, 1f) : Vector3.one;
            boot.Show(_indexDepht);
            _indexDepht += 1;
            return boot;
        }

        /// <summary>
        /// Example: depth 101 drops by 75 to 26 while every track drops by 75, so relative order is
        /// kept and the next boot still draws above the latest print.
        /// </summary>
        private void CalculateIndexDepth()
        {
            _indexDepht -= _calcutateIndexDepth;
            foreach (var boot in _boots)
            {
                boot.BootTrack.depth -= _calcutateIndexDepth;
            }
        }

        /// <summary>
        /// Non-null while a StartedIe coroutine is pending; AnimationStarted waits on it so two
        /// placements never interleave.
        /// </summary>
        private IEnumerator _startedIe;

        public IEnumerator AnimationStarted(Vector3 position, int fingerID)
        {
            while (_startedIe != null)
            {
                yield return new WaitForEndOfFrame();
            }
            _startedIe = StartedIe(position, fingerID);
            StartCoroutine(_startedIe);
            yield return null;
        }

        /// <summary>
        /// Fills the first free slot, else the second; with both taken nothing is placed. The field
        /// is cleared one frame later, releasing the next queued request.
        /// </summary>
        private IEnumerator StartedIe(Vector3 position, int finderID)
        {
            if (_firstBoot.ID == null)
            {
                // Alone, the side follows the screen half: x = -2 gives a left foot. With the
                // other slot occupied, its opposite is used instead.
                var right = position.x >= 0;
                if (_secondBoot.ID != null)
                {
                    right = !_rightSecond;
                }

                _firstBoot.ID = finderID;
                _firstBoot.BootObject = InitBoot(position, right);
                _rightFirst = right;
            }
            else if (_secondBoot.ID == null)
            {
                var right = position.x >= 0;
                if (_firstBoot.ID != null)
                {
                    right = !_rightFirst;
                }
                _secondBoot.ID = finderID;
                _secondBoot.BootObject = InitBoot(position, right);
                _rightSecond = right;
            }
            yield return null;
            _startedIe = null;
        }

    }
}
