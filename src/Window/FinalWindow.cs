/*
 * Switches parts of the final window on and off. It shows either the record marker or the score
 * value and icon, and it shows the tree name and icon only when a name is given. Only visibility
 * changes here; no text is set.
 */
using UnityEngine;

namespace Assets.Sources.Scripts.Window
{
    public class FinalWindow : MonoBehaviour
    {
        public WindowInfo FinalWindowContainer;

        public GameObject ScoreRecordValue;
        public GameObject ScoreRecordIcon;

        public GameObject TreeName;
        public GameObject TreeIcon;

        public GameObject Record;



        public void ShowScore(bool record = false)
        {
            if (record)
            {
                ScoreRecordValue.SetActive(false);
                ScoreRecordIcon.SetActive(false);
                Record.SetActive(true);
            }
            else
            {
                ScoreRecordValue.SetActive(true);
                ScoreRecordIcon.SetActive(true);
                Record.SetActive(false);                
            }
        }

        public void ShowTreeName(string nameTree)
        {
            // Null and empty strings both count as no name, so both hide the name and icon.
            if (!string.IsNullOrEmpty(nameTree))
            {
                TreeName.SetActive(true);
                TreeIcon.SetActive(true);
            }
            else
            {
                TreeName.SetActive(false);
                TreeIcon.SetActive(false);
            }
        }
    }
}
