/*
 * Builds two pooled copies of every element prefab, one set under the top container and one under
 * the bottom, and recycles them. CreateElements does its work only once. InitNewParam parks and
 * re-arms both sets. InitNewPosition does the same for one set, then moves one randomly chosen
 * element to a random point near the screen's center.
 */
#region Using

using System.Collections.Generic;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Elements
{
    public class ElementsController : MonoBehaviour
    {
        /// <summary>
        /// Both lists are filled from the same prefab list in the same order, so they have equal
        /// length and matching indexes.
        /// </summary>
        private readonly List<ElementEvent> _elementsTop = new List<ElementEvent>();
        private readonly List<ElementEvent> _elementsBot = new List<ElementEvent>();

        public List<ElementEvent> Elements = new List<ElementEvent>();

        private bool _ineted;
        public Transform ContainerTop;
        public Transform ContainerBot;

        public void CreateElements()
        {
            if (_ineted)
            {
                return;
            }

            _ineted = true;
            foreach (var element in Elements)
            {
                _elementsTop.Add(Create(ContainerTop, element));
            }
            foreach (var element in Elements)
            {
                _elementsBot.Add(Create(ContainerBot, element));
            }
        }

        private ElementEvent Create(Transform parentTrans, ElementEvent elementPrefab)
        {
            var instance = Instantiate(elementPrefab) as ElementEvent;

            instance.transform.parent = parentTrans;
            instance.transform.localScale = Vector3.one;
            // New and reset elements are parked at x -4000 in local space until they are placed.
            instance.transform.localPosition = new Vector3(-4000f, 0, 0);

            return instance;
        }

        public void InitNewParam()
        {
            // Indexes the bottom list with the top list's count, relying on both lists having the
            // same length.
            for (int i = 0; i < _elementsTop.Count; i++)
            {
                _elementsTop[i].transform.localPosition = new Vector3(-4000f, 0, 0);
                _elementsBot[i].transform.localPosition = new Vector3(-4000f, 0, 0);

                _elementsTop[i].Init();
                _elementsBot[i].Init();
            }
        }

        public void InitNewPosition(bool top)
        {
            if (top)
            {
                InitPositions(_elementsTop);
            }
            else
            {
                InitPositions(_elementsBot);
            }
        }

        private void InitPositions(List<ElementEvent> elements)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].transform.localPosition = new Vector3(-4000f, 0, 0);
                elements[i].Init();
            }

            // Subtracting half the random span centers the range on zero: with a top-right x of
            // 500 and scale 1, this is RandomFloat(0, 900) − 450. The y offset uses 1.6 and 0.8
            // the same way.
            var randomPositionX = MainController.RandomFloat(0, MainController.Instance.RightTopScreenPoint.localPosition.x*1.8f / MainController.Instance.ContainerScale.transform.localScale.x) - (0.9f * MainController.Instance.RightTopScreenPoint.localPosition.x/ MainController.Instance.ContainerScale.transform.localScale.x);
            var randomPositionY = MainController.RandomFloat(0, MainController.Instance.RightTopScreenPoint.localPosition.y*1.6f / MainController.Instance.ContainerScale.transform.localScale.x) - (0.8f * MainController.Instance.RightTopScreenPoint.localPosition.y/ MainController.Instance.ContainerScale.transform.localScale.x);
            var index = MainController.RandomFunc.Next(0, elements.Count);
            elements[index].transform.localPosition = new Vector3(randomPositionX,
                                                                  randomPositionY,
                                                                  0);
        }
    }
}
