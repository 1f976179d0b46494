/*
 * Keeps a fixed pool of four record banners and reuses them in rotation. CreateRecords must run
 * first to build the pool. SetRecord then fills the next banner, places it at the top screen edge
 * and advances a ring index, while a side flag alternates names between the left and right labels.
 * AnimationRecords moves every banner by the same offset so they scroll together. HideAllRecords
 * hides them without resetting the rotation, so the next SetRecord continues where the ring
 * stopped.
 */
#region Using

using System;
using System.Collections.Generic;
using Assets.Sources.Scripts.Record;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class RecordController : MonoBehaviour
    {
        /// <summary>
        /// Size of the pool; with four banners, the fifth SetRecord call overwrites the first
        /// banner.
        /// </summary>
        private const int CountRecords = 4;
        
        public RecordInfo RecordPrefab;
        public Transform ContainerRecord;

        private readonly System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
        private readonly List<RecordInfo> _records = new List<RecordInfo>();
        private int _indexRecord;
        /// <summary>
        /// Side for the next name; it flips after every SetRecord, so default placement alternates
        /// left, right, left.
        /// </summary>
        private bool _left = true;

        public void CreateRecords()
        {
            for (var i = 0; i < CountRecords; i++)
            {
                var record = Instantiate(RecordPrefab) as RecordInfo;

                // Divides the screen size by the container's x scale so the widget covers the
                // screen in the container's local units: a 1280 pixel wide screen under scale 2
                // gives width 640. The height uses the x scale too.
                record.WidgetRecord.width = (int) (Screen.width/MainController.Instance.ContainerScale.transform.localScale.x);
                record.WidgetRecord.height = (int) (Screen.height/MainController.Instance.ContainerScale.transform.localScale.x);

                record.transform.parent = ContainerRecord;
                record.transform.position = Vector3.zero;
                record.transform.localScale = Vector3.one;
                record.LeftLabel.gameObject.SetActive(false);
                record.LeftLabel.text = string.Empty;
                record.RightLabel.gameObject.SetActive(false);
                record.RightLabel.text = string.Empty;
                record.gameObject.SetActive(false);

                _records.Add(record);
            }
        }
        
        /// <summary>
        /// Converts the text to UTF-8 bytes and decodes them straight back, returning a string with
        /// the same characters.
        /// </summary>
        private string Encoding(string userName)
        {
            var bytes = utf8.GetBytes(userName);
            var stringResult = utf8.GetString(bytes);
            return stringResult;
        }

        public void SetRecord(string nameUser, bool userRecord = true, bool? orientationLeft = null,
                              bool botOrienation = false, string textBot = "")
        {
            // An explicit side overrides the alternation; TreeControll passes true, so a tree
            // banner sits on the left and the following default call goes right.
            if (orientationLeft != null)
            {
                _left = (bool) orientationLeft;
            }

            // Requires CreateRecords to have run, because on an empty pool this index throws. The
            // banner is hidden while its labels change and shown again below.
            _records[_indexRecord].gameObject.SetActive(false);
            _records[_indexRecord].LineContainer.gameObject.SetActive(true);

            if (botOrienation)
            {
                _records[_indexRecord].BotLabel.text = Encoding(textBot);
                _records[_indexRecord].BotLabel.gameObject.SetActive(true);
            }
            else
            {
                _records[_indexRecord].BotLabel.gameObject.SetActive(false);
            }

            if (_left)
            {
                _records[_indexRecord].RightLabel.gameObject.SetActive(false);
                _records[_indexRecord].LeftLabel.text = Encoding(nameUser);
                _records[_indexRecord].LeftLabel.gameObject.SetActive(true);
            }
            else
            {
                _records[_indexRecord].LeftLabel.gameObject.SetActive(false);
                _records[_indexRecord].RightLabel.text = Encoding(nameUser);
                _records[_indexRecord].RightLabel.gameObject.SetActive(true);
            }

            _records[_indexRecord].gameObject.SetActive(true);
            _records[_indexRecord].gameObject.transform.position = new Vector3(0,
                                                                               MainController.Instance.RightTopScreenPoint.position.y
                                                                               , 0);
            // For user records the boot icon appears on the same side as the name; other records
            // show no boot.
            if (userRecord)
            {
                if (_left)
                {
                    _records[_indexRecord].BootLeft.enabled = true;
                    _records[_indexRecord].BootRight.enabled = false;
                }
                else
                {
                    _records[_indexRecord].BootLeft.enabled = false;
                    _records[_indexRecord].BootRight.enabled = true;
                }
            }
            else
            {
                _records[_indexRecord].BootLeft.enabled = false;
                _records[_indexRecord].BootRight.enabled = false;
            }

            // Advance the ring and flip the side: after index 3 comes 0.
            _indexRecord++;
            _left = !_left;

            if (_indexRecord >= _records.Count)
            {
                _indexRecord = 0;
            }
        }

        public void HideAllRecords()
        {
            foreach (var record in _records)
            {
                record.LeftLabel.gameObject.SetActive(false);
                record.RightLabel.gameObject.SetActive(false);
                record.gameObject.SetActive(false);
            }
        }

        public void AnimationRecords(Vector3 deltaPosition)
        {
            foreach (var record in _records)
            {
                record.gameObject.transform.localPosition += deltaPosition;
            }
        }
    }
}
