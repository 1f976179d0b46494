using UnityEngine;

namespace Assets.Sources.Scripts.Record
{
    /// <summary>
    /// A record row: a name on the left or the right with its boot, and a text below.
    /// </summary>
    public class RecordInfo : MonoBehaviour
    {
        public UIWidget WidgetRecord;
        public UILabel LeftLabel;
        public UILabel RightLabel;
        public UILabel BotLabel;
        public Transform LineContainer;
        public UISprite BootLeft;
        public UISprite BootRight;
    }
}
