using Assets.Sources.Scripts.Controll;
using UnityEngine;

namespace Assets.Sources.Scripts
{
    /// <summary>
    /// A vertically scrolling background section. Shift and ShiftLose wrap it by 2 * _sizeWidget,
    /// so two sections of height _sizeWidget are stacked to tile the view: one marked top, one not.
    /// </summary>
    public class AnimationPattern : MonoBehaviour
    {
        private float _sizeWidget;
        private GameObject _smallTree;
        public GameObject BgLeft;
        public GameObject BgRight;
        public SnowGenerator SnowContainer;
        public GameObject SmallTreePrefab;
        private bool _top;
        private bool _inited;

        public void InitStart(bool top)
        {
            // Repeat calls would otherwise create a second tree and rebuild the snow.
            if (_inited)
            {
                return;
            }
            _inited = true;
            _top = top;
            // Section height. It is the top section's starting y and half the wrap distance.
            _sizeWidget = MainController.Instance.MaxSizeWidget.height;
            
            if (_top)
            {
                // Only the top section carries a tree.
                CreateSmallTree();
            }

            SnowContainer.Create();
            InitNewParam();
        }

        public void InitNewParam()
        {
            // Dividing by the container scale turns screen pixels into local units. For example,
            // width 1080 at scale 0.5 puts the halves at -1080 and +1080.
            BgLeft.transform.localPosition = new Vector3(-Screen.width / 2f / MainController.Instance.ContainerScale.transform.localScale.x, 0, 0);
            BgRight.transform.localPosition = new Vector3(Screen.width / 2f / MainController.Instance.ContainerScale.transform.localScale.x, 0, 0);
                    
            if (_top)
            {
                transform.localPosition = new Vector3(transform.localPosition.x,_sizeWidget,0);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x,0,0);
            }       
        }
        
        private void CreateSmallTree()
        {
            _smallTree = Instantiate(SmallTreePrefab) as GameObject;
            _smallTree.transform.parent = transform;
            _smallTree.transform.localScale = Vector3.one;
            // The tree is parked far above view until the first wrap places it.
            _smallTree.transform.localPosition = new Vector3(0,4000,0);
        }

        private void InitSmallTree()
        {
            // Random x in [0, 2R] minus R gives a uniform x across [-R, R], where R is the scaled
            // right-top x.
            var posX =
                MainController.RandomFloat(0, MainController.Instance.RightTopScreenPoint.localPosition.x*2/MainController.Instance.ContainerScale.transform.localScale.x) -
                MainController.Instance.RightTopScreenPoint.localPosition.x/MainController.Instance.ContainerScale.transform.localScale.x;
            // y falls in the upper half, between half and all of the scaled right-top y.
            var posY =
                MainController.RandomFloat(0.5f * MainController.Instance.RightTopScreenPoint.localPosition.y/MainController.Instance.ContainerScale.transform.localScale.x, (MainController.Instance.RightTopScreenPoint.localPosition.y/MainController.Instance.ContainerScale.transform.localScale.x));
            _smallTree.transform.localPosition = new Vector3(posX,posY,0);
            // Next(0, 2) yields 0 or 1, so the tree is flipped horizontally at random.
            int scaleX = MainController.RandomFunc.Next(0, 2) == 1 ? 1 : -1;
            _smallTree.transform.localScale = new Vector3(scaleX,1,1);
        }

        public void Shift(Vector3 shiftPosition)
        {
            transform.localPosition += shiftPosition;
            // Once the section is fully below (y < -height), it jumps up two heights to sit above
            // the other section. With height 800, y -810 becomes 790. Snow, mines, elements and
            // tree are then reseeded for the new pass.
            if (transform.localPosition.y < -_sizeWidget)
            {
                transform.localPosition += new Vector3(0, 2 * _sizeWidget, 0);
                SnowContainer.InitPositions();
                MainController.Instance.MineContainer.InitNewPosition(_top);
                MainController.Instance.ElementsContainer.InitNewPosition(_top);
                if (_smallTree != null) 
                {
                    InitSmallTree();
                }
            }
        }
        
        public void ShiftLose(Vector3 shiftPosition)
        {
            transform.localPosition += shiftPosition;
            // This is the reverse direction of Shift. Containers are reset before the move here,
            // whereas Shift moves first.
            if (transform.localPosition.y > _sizeWidget)
            {
                MainController.Instance.ElementsContainer.InitNewParam();
                MainController.Instance.MineContainer.InitNewParam();
                transform.localPosition -= new Vector3(0, 2 * _sizeWidget, 0);
                SnowContainer.InitPositions();
                if (_smallTree != null)
                {
                    InitSmallTree();
                }
            }
        }
    }
}
