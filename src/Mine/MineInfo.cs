using UnityEngine;

namespace Assets.Sources.Scripts.Mine
{
    /// <summary>
    /// A hidden mine: its sprite shows once a touch comes near, its clicker explodes it.
    /// </summary>
    public class MineInfo : MonoBehaviour
    {
        public UISprite MineSprite;
        public MineClicker MineClicker;

        public void Show()
        {
            MineSprite.enabled = true;
        }
    }
}
