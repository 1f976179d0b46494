/*
 * Spawns five copies of the Snow object under this transform and scatters them at random over an
 * area set by the screen corner point. Each call to Create adds five more. InitPositions
 * re-scatters every copy made so far.
 */
using System.Collections.Generic;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

namespace Assets.Sources.Scripts
{
    public class SnowGenerator : MonoBehaviour
    {
        private const int CountSnow = 5;
        public GameObject Snow;

        private List<GameObject> _snowList = new List<GameObject>();

        public void Create()
        {
            for (int i = 0; i < CountSnow; i++)
            {
                var snow = Instantiate(Snow) as GameObject;
                snow.transform.parent = transform;
                snow.transform.localScale = Vector3.one;
                // Placed at y 4000 until InitPositions, which runs right after the loop, moves it.
                snow.transform.localPosition = new Vector3(0, 4000, 0);
                _snowList.Add(snow);
            }
            InitPositions();
        }

        public void InitPositions()
        {
            // The loop variable hides the component's own gameObject property. Each coordinate is
            // drawn between -R/s and R/s, where R is RightTopScreenPoint's local position and s is
            // the container's x scale, which is used for both axes. For example, R (480, 270) with
            // s 0.5 gives x within ±960 and y within ±540.
            foreach (var gameObject in _snowList)
            {
                var x = MainController.RandomFloat(0, (MainController.Instance.RightTopScreenPoint.localPosition.x*2) /
                    MainController.Instance.ContainerScale.transform.localScale.x) -
                    (MainController.Instance.RightTopScreenPoint.localPosition.x / MainController.Instance.ContainerScale.transform.localScale.x);
                var y = MainController.RandomFloat(0, (MainController.Instance.RightTopScreenPoint.localPosition.y*2) /
                    MainController.Instance.ContainerScale.transform.localScale.x) -
                    (MainController.Instance.RightTopScreenPoint.localPosition.y / MainController.Instance.ContainerScale.transform.localScale.x);
                gameObject.transform.localPosition = new Vector3(x, y, 0);
            }
        }
    }
}
