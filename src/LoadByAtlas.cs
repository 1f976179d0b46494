using System;
using UnityEngine;

namespace Assets.Sources.Scripts
{
    /// <summary>
    /// Sizes its sprite from the atlas art of the current screen profile and reports that size.
    /// </summary>
    public class LoadByAtlas : MonoBehaviour
    {
        public UISprite Sprite;
        public string Path;
        public Action<Vector2> GetSizeSprite;

        private void Start()
        {
            var texture = Resources.Load(SizeScreenConfigurator.ScreenInfo.Path + Path) as Texture;
            if (texture == null)
            {
                Debug.Log(SizeScreenConfigurator.ScreenInfo.Path + Path);
                return;
            }
            Sprite.width = texture.width;
            Sprite.height = texture.height;
            if (GetSizeSprite != null)
            {
                GetSizeSprite(new Vector2(texture.width, texture.height));
            }
        }
    }
}
