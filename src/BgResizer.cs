using System;
using UnityEngine;

namespace Assets.Sources.Scripts
{
    /// <summary>
    /// Loads a background texture for the current screen size into a UITexture and can stretch it
    /// to the configured size.
    /// </summary>
    public class BgResizer : MonoBehaviour
    {
        private Vector2 _sizeScreen;
        [HideInInspector]
        public UITexture TextureBg;
        public string Path;
        public bool RepeatMode;
        public bool MaxizeForHeight;
        public bool MaxizeForWidth;
        public bool IsStatic;
        public Action<Vector2> GetSizeSprite;
        public int Depth;
        [HideInInspector]
        public Vector2 OriginalSizeBg;

        protected virtual void Start()
        {
            // An existing UITexture is reused, or one is added, so the component also works on a
            // bare object.
            TextureBg = gameObject.GetComponent<UITexture>();
            if (TextureBg == null)
            {
                TextureBg = gameObject.AddComponent<UITexture>();
            }
            // The Resources path is the screen-size prefix followed by Path.
            var sufix = SizeScreenConfigurator.ScreenInfo.Path;
            LoadBg(sufix);

            var sizeBg = SizeScreenConfigurator.ScreenInfo.SizeBg;
            // Stretching comes after LoadBg, so it overrides the native size. OriginalSizeBg still
            // keeps the native size.
            if(MaxizeForHeight)
            {
                TextureBg.height = (int)sizeBg.y;
            }
            if (MaxizeForWidth)
            {
               TextureBg.width = (int)sizeBg.x;
            }

            if (RepeatMode && TextureBg.mainTexture != null)
            {
                // Wrap mode is set on the loaded texture asset itself, so every user of that
                // texture sees it.
                TextureBg.mainTexture.wrapMode = TextureWrapMode.Repeat;  
            }
            TextureBg.depth = Depth;
            
            if (IsStatic)
            {
                gameObject.isStatic = true;
            }
        }

        /// <summary>
        /// If the texture is missing, the widget keeps its previous texture and size, GetSizeSprite
        /// is not called, and only the path is logged.
        /// </summary>
        protected virtual void LoadBg(string sufix)
        {
            var texture = Resources.Load(sufix + Path) as Texture;
            if (texture != null)
            {
                TextureBg.mainTexture = texture;                
                TextureBg.height = texture.height;
                TextureBg.width = texture.width;
                OriginalSizeBg = new Vector2(texture.width, texture.height);
                
                if (GetSizeSprite != null) GetSizeSprite(new Vector2(texture.width, texture.height));
            }
            else Debug.Log( sufix + Path);
            
        }
    }
}
