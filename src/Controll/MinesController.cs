/*
 * Keeps two pools of three mines, one under the top container and one under the bottom. Each pool
 * stays parked at x −4000 until InitNewPosition scatters it at random, non-overlapping spots. A
 * touch reveals any mine near it. Pressing a mine starts the explosion once per round, and when
 * the explosion ends it calls MainController.Lose. InitNewParam parks and re-arms both pools
 * between rounds.
 */
#region

using System.Collections.Generic;
using Assets.Sources.Scripts.Explosion;
using Assets.Sources.Scripts.Mine;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class MinesController : MonoBehaviour
    {
        #region STATIC PARAM

        /// <summary>
        /// Number of mines in each pool.
        /// </summary>
        private const int CountMines = 3;

        #endregion

        #region PUBLIC PARAM

        public Transform ContainerTop;
        public Transform ContainerBot;

        public ExplosionAnimation ExplosionContainer;

        public MineInfo PrefabMine;

        #endregion

        #region PRIVATE PARAM

        private bool _inited;

        private List<MineInfo> _minesTop = new List<MineInfo>();
        private List<MineInfo> _minesBot = new List<MineInfo>();

        #endregion

        /// <summary>
        /// The _inited guard stops repeated calls from duplicating mines or the EndExplosion
        /// subscription. Removing Explosion before adding it leaves each clicker with one handler.
        /// </summary>
        public void CreateMines()
        {
            if (_inited)
            {
                return;
            }
            ExplosionContainer.DisabledElements();
            ExplosionContainer.EndExplosion += EndExplosion;
            _inited = true;
            for (var i = 0; i < CountMines; i++)
            {
                var m = Instantiate(PrefabMine) as MineInfo;
                m.transform.parent = ContainerTop;
                m.transform.localScale = Vector3.one;
                m.transform.localPosition = new Vector3(-4000, 0, 0);
                m.MineSprite.enabled = false;
                m.MineClicker.gameObject.SetActive(true);
                m.MineClicker.OnPressEvent -= Explosion;
                m.MineClicker.OnPressEvent += Explosion;
                _minesTop.Add(m);
            }
            for (var i = 0; i < CountMines; i++)
            {
                var m = Instantiate(PrefabMine) as MineInfo;
                m.transform.parent = ContainerBot;
                m.transform.localScale = Vector3.one;
                m.transform.localPosition = new Vector3(-4000, 0, 0);
                m.MineSprite.enabled = false;
                m.MineClicker.gameObject.SetActive(true);
                m.MineClicker.OnPressEvent -= Explosion;
                m.MineClicker.OnPressEvent += Explosion;
                _minesBot.Add(m);
            }
        }

        /// <summary>
        /// Parks every mine off to the side, re-enables its clicker and resets the explosion
        /// visuals.
        /// </summary>
        public void InitNewParam()
        {
            for (var i = 0; i < 3; i++)
            {
                _minesBot[i].transform.localPosition = new Vector3(-4000, 0, 0);
                _minesTop[i].transform.localPosition = new Vector3(-4000, 0, 0);
                _minesBot[i].MineClicker.gameObject.SetActive(true);
                _minesTop[i].MineClicker.gameObject.SetActive(true);
            }
            ExplosionContainer.DisabledElements();
        }

        /// <summary>
        /// Only the first press counts; later presses return until InitParam clears
        /// ExplosionStarted.
        /// </summary>
        private void Explosion(Vector3 position)
        {
            if (MainController.Instance.ExplosionStarted)
            {
                return;
            }
            MainController.Instance.ExplosionStarted = true;
            ExplosionContainer.StartExplosion(position);
        }

        void EndExplosion()
        {
            MainController.Instance.Lose();
        }

        public void InitNewPosition(bool top)
        {
            if (top)
            {
                InitPositions(_minesTop);
            }
            else
            {
                InitPositions(_minesBot);
            }
        }

        /// <summary>
        /// Reveals each mine in both pools whose world position is within 0.75 units of the touch.
        /// Example: a touch at (0.3, 0.4) is 0.5 from a mine at the origin, so that mine is shown.
        /// </summary>
        public void VerificationNearMines(Vector3 position)
        {
            for (var i = 0; i < 3; i++)
            {
                var mineTop = _minesTop[i];
                var k = Mathf.Sqrt((position.x - mineTop.transform.position.x) * (position.x - mineTop.transform.position.x)
                    + (position.y - mineTop.transform.position.y) * (position.y - mineTop.transform.position.y));
                if (k < 0.75f)
                {
                    mineTop.Show();
                }
                var mineBot = _minesBot[i];
                var k1 = Mathf.Sqrt((position.x - mineBot.transform.position.x) * (position.x - mineBot.transform.position.x)
                    + (position.y - mineBot.transform.position.y) * (position.y - mineBot.transform.position.y));
                if (k1 < 0.75f)
                {
                    mineBot.Show();
                }
            }
        }

        /// <summary>
        /// x is drawn within ±0.9 and y within ±0.8 of the RightTopScreenPoint offsets, both
        /// divided by the container x scale. Example: (960, 540) at scale 1 gives x from −864 to
        /// 864 and y from −432 to 432. A draw is repeated until its centre is at least each earlier
        /// mine's collider width away from that mine.
        /// </summary>
        private void InitPositions(List<MineInfo> mines)
        {
            for (var j = 0; j < CountMines; j++)
            {
                bool overlap;
                float position;
                float y;
                do
                {
                    overlap = false;
                    position = MainController.RandomFloat(0, MainController.Instance.RightTopScreenPoint.localPosition.x*1.8f/ MainController.Instance.ContainerScale.transform.localScale.x) - 0.9f*MainController.Instance.RightTopScreenPoint.localPosition.x / MainController.Instance.ContainerScale.transform.localScale.x;
                    y = MainController.RandomFloat(0, MainController.Instance.RightTopScreenPoint.localPosition.y*1.6f/ MainController.Instance.ContainerScale.transform.localScale.x) - 0.8f*MainController.Instance.RightTopScreenPoint.localPosition.y / MainController.Instance.ContainerScale.transform.localScale.x;
                    for (var k = 0; k < j; k++)
                    {
                        var mx = mines[k].MineClicker.MineCollider.size.x;
                        var m = Mathf.Sqrt((position - mines[k].transform.localPosition.x) * (position - mines[k].transform.localPosition.x) + (y - mines[k].transform.localPosition.y) * 
                            (y - mines[k].transform.localPosition.y));
                        if (m < mx)
                        {
                            overlap = true;
                            break;
                        }
                    }
                } while (overlap);
                mines[j].transform.localPosition = new Vector3(position, y, 0);
                mines[j].MineSprite.enabled = false;
            }
        }
    }
}
