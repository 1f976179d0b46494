/*
 * Shows milestone Christmas trees as the player's progress passes fixed thresholds. InitParam
 * rewinds to the first tree and stores the previous record. AnimationShift then scrolls the tree
 * and calls Show when progress reaches the current threshold. Show posts a localized banner
 * through the record controller before NextTree moves on to the next threshold. A tree already
 * beaten by the stored record is drawn as a stump, and touching above TreeCenter while a tree is
 * shown turns it into a stump with an achievement sound. The lookup methods map a record value to
 * the best tree passed.
 */
#region Using

using System;
using System.Collections.Generic;
using Assets.Sources.Scripts.Animations;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class TreeControll : MonoBehaviour
    {
        private const string TreeStump = "TreeStump";
        
        public UISprite TreeSprite;
        public LoadByAtlas TreeGo;
        public Transform TreeCenter;

        /// <summary>
        /// Ordered by rising ValueForShow; NextTree and the two lookup loops depend on this order.
        /// </summary>
        private readonly List<TreeTypesAndValue> Trees = new List<TreeTypesAndValue>
            {
                new TreeTypesAndValue
                    {
                        ValueForShow = 25,
                        TreeSpriteName = "Tree1",
                        TreeShowName = "XS",
                        TreeAchivementNameEn = "But you can find better!",
                        TreeAchivementNameRu = "Но можно найти лучше!",
                        TreeSizeEn = "Third class Xmas tree (size XS)",
                        TreeSizeRu = "Неказистая ёлка (размер XS)",
                    },
                new TreeTypesAndValue
                    {
                        ValueForShow = 75,
                        TreeSpriteName = "Tree2",
                        TreeShowName = "S",
                        TreeAchivementNameEn = "But you can find better!",
                        TreeAchivementNameRu = "Но можно найти лучше!",
                        TreeSizeEn = "Third class Xmas tree (size S)",
                        TreeSizeRu = "Неказистая ёлка (размер S)",
                    },
                new TreeTypesAndValue
                    {
                        ValueForShow = 150,
                        TreeSpriteName = "Tree3",
                        TreeShowName = "M",
                        TreeAchivementNameEn = "But you can find better!",
                        TreeAchivementNameRu = "Но можно найти лучше!",
                        TreeSizeEn = "Third class Xmas tree (size M)",
                        TreeSizeRu = "Неказистая ёлка (размер M)",
                    },
                new TreeTypesAndValue
                    {
                        ValueForShow = 250,
                        TreeSpriteName = "Tree4",
                        TreeShowName = "L",
                        TreeAchivementNameEn = "But you can find better!",
                        TreeAchivementNameRu = "Но можно найти лучше!",
                        TreeSizeEn = "Second class Xmas tree (size L)",
                        TreeSizeRu = "Нормальная ёлка (размер L)",
                    },
                new TreeTypesAndValue
                    {
                        ValueForShow = 400,
                        TreeSpriteName = "Tree5",
                        TreeShowName = "XL",
                        TreeAchivementNameEn = "But you can find better!",
                        TreeAchivementNameRu = "Но можно найти лучше!",
                        TreeSizeEn = "Second class Xmas tree (size XL)",
                        TreeSizeRu = "Нормальная ёлка (размер XL)",
                    },
                new TreeTypesAndValue
                    {
                        ValueForShow = 600,
                        TreeSpriteName = "Tree6",
                        TreeShowName = "XXL",
                        TreeAchivementNameEn = "But you can find better!",
                        TreeAchivementNameRu = "Но можно найти лучше!",
                        TreeSizeEn = "First class Xmas tree (size XXL)",
                        TreeSizeRu = "Суперская ёлка (размер XXL)",
                    },
                new TreeTypesAndValue
                    {
                        ValueForShow = 850,
                        TreeSpriteName = "Tree7",
                        TreeShowName = "Superior",
                        TreeAchivementNameEn = "You fulfilled your mission! Merry Christmas! Keep going for the record!",
                        TreeAchivementNameRu =
                            "Вы выполнили свою миссию! С новым годом! Продолжайте идти за рекордом!",
                        TreeSizeEn = "First class Xmas tree (Superior)",
                        TreeSizeRu = "Суперская ёлка (Самая лучшая)",
                    }
            };

        /// <summary>
        /// Set on the first InitParam so that the size event handler is attached only once.
        /// </summary>
        private bool _ineted;
        private int _indexValue;
        /// <summary>
        /// Progress threshold of the next tree; it is null after the last tree, which stops further
        /// shows.
        /// </summary>
        private int? _valueForShow;
        /// <summary>
        /// Previous best passed in by InitParam; trees with a threshold below it are shown as
        /// stumps.
        /// </summary>
        private int _record;
        /// <summary>
        /// True while a shown tree still reacts to touches.
        /// </summary>
        private bool _show;

        public void AnimationShift(Vector3 delta, int progress, Vector3? touchPosition)
        {
            transform.localPosition += delta;

            // Touch checks run only after Show, and they stop once GetTreeSprite clears _show.
            if (_show && touchPosition != null)
            {
                GetTreeSprite((Vector3) touchPosition);
            }

            if (_valueForShow != null
                &&  _valueForShow <= progress)
            {
                Show();
            }
        }

        public void AnimationShiftLose(Vector3 delta)
        {
            transform.localPosition += delta;
        }

        public int GetValueDistance(int progress)
        {
            // Returns how much progress is left until the next tree. A threshold of 150 with
            // progress 100 gives 50. Progress of 150 or more gives 0, and so does having no tree
            // left.
            if (_valueForShow != null)
            {
                if (_valueForShow != null
                    && progress > _valueForShow)
                {
                    return 0;
                }

                var result = (int) _valueForShow - progress;
                return result;
            }

            return 0;
        }

        private void GetTreeSprite(Vector3 touchPosition)
        {
            // Only touches above the tree's center count. The sprite-name check plays the
            // achievement sound once, and not again when the tree is already a stump.
            if (touchPosition.y > TreeCenter.position.y)
            {
                _show = false;
                if (TreeSprite.spriteName != TreeStump)
                {
                    MainController.Instance.SoundFxContoll.PlayAchivement();
                    TreeSprite.spriteName = TreeStump;
                }
            }
        }

        public void Show()
        {
            _show = true;
            // Places the tree at half the screen height in local space and keeps its x.
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
                                                             Screen.height/2f,
                                                             0);
            // _valueForShow still holds this tree's threshold here, because NextTree runs last.
            // With a record of 200, the trees at 25, 75 and 150 show as stumps and the tree at 250
            // shows normally.
            if (_valueForShow != null
                && _valueForShow < _record)
            {
                TreeSprite.spriteName = TreeStump;
            }
            else
            {
                var spriteName = Trees[_indexValue].TreeSpriteName;
                if (spriteName == "Tree1")
                {
                    spriteName = "Tree1_Field";

                }

                TreeSprite.spriteName = spriteName;
            }

            string treeAchivementName;
            string treeSize;

            // Any language other than English gets the Russian texts.
            if (Application.systemLanguage == SystemLanguage.English)
            {
                treeAchivementName = Trees[_indexValue].TreeAchivementNameEn;
                treeSize = Trees[_indexValue].TreeSizeEn;
            }
            else
            {
                treeAchivementName = Trees[_indexValue].TreeAchivementNameRu;
                treeSize = Trees[_indexValue].TreeSizeRu;
            }

            // Posts a non-user banner forced to the left, with the size in the main label and the
            // achievement text in the bot label, both wrapped in NGUI color tags.
            MainController.Instance.RecordContainer.SetRecord("[b][aab9bb]" + treeSize
                                                              + "[-][/b]", false, true, true,
                                                              "[aab9bb]" + treeAchivementName + "[-]");

            TreeSprite.enabled = true;
            NextTree();
        }

        private void NextTree()
        {
            _indexValue++;
            if (_indexValue < Trees.Count)
            {
                _valueForShow = Trees[_indexValue].ValueForShow;
            }
            else
            {
                _valueForShow = null;
            }
        }

        public void InitParam(int record)
        {
            if (!_ineted)
            {
                _ineted = true;
                // Keeps TreeCenter at the middle of the sprite whenever TreeGo reports the sprite
                // size.
                TreeGo.GetSizeSprite += SetPointCenterPosition;
            }
            _indexValue = 0;
            // Each run starts from the first tree, threshold 25.
            _valueForShow = Trees[_indexValue].ValueForShow;
            TreeSprite.enabled = false;
            _record = record;
        }

        private void SetPointCenterPosition(Vector2 size)
        {
            // Uses half the reported width and height: a 200 × 400 sprite puts the center at (100,
            // 200).
            TreeCenter.transform.localPosition = new Vector3(size.x/2, size.y/2, 0);
        }

        /// <summary>
        /// Returns the sprite of the last tree whose threshold is strictly below the record: 200
        /// gives Tree3, while 25 or less gives an empty string.
        /// </summary>
        public string GetTreeSprite(int record)
        {
            var treeSprite = string.Empty;
            foreach (var t in Trees)
                {
                    if (t.ValueForShow < record)
                    {
                        treeSprite = t.TreeSpriteName;
                    }
                    else
                    {
                        break;
                    }
                }
                return treeSprite;
        }

        /// <summary>
        /// Walks the trees like GetTreeSprite but returns the short size name: record 200 gives M,
        /// and record 900 gives Superior.
        /// </summary>
        public string GetTreeName(int record)
        {
            var treeName = string.Empty;
            foreach (var t in Trees)
            {
                if (t.ValueForShow < record)
                {
                    treeName = t.TreeShowName;
                }
                else
                {
                    break;
                }
            }

            return treeName;
        }
    }
}
