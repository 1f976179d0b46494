using UnityEngine;

namespace Assets.Sources.Scripts.Buttons
{
    /// <summary>
    /// A button with normal and pressed textures, loaded from Resources as prefix + Path + Normal
    /// or Pressed.
    /// </summary>
    public class ChangeTextureButtons : BgResizer
    {
        public string Normal;
        public string Pressed;
        protected bool FrameEnable;
        protected Texture TextureNormal;
        protected Texture TexturePressed;
        protected UIButtonOffset ButtonOffset;
        protected string Sufix;
        protected BoxCollider Collider;

        protected virtual void OnEnable()
        {
            // Sufix stays empty until the first LoadBg from Start. After that, each re-enable
            // reloads the textures that OnDisable dropped.
            if (!string.IsNullOrEmpty(Sufix))
            {
                LoadBg(Sufix);
            }
        }

        protected override void Start()
        {
            // Collider and ButtonOffset must be fetched before base.Start, because base.Start
            // calls LoadBg, which uses both.
            Collider = gameObject.GetComponent<BoxCollider>();
            if (Collider == null)
            {
                Collider = gameObject.AddComponent<BoxCollider>();
            }
            ButtonOffset = gameObject.GetComponent<UIButtonOffset>();
            base.Start();
        }
        
        protected override void LoadBg(string sufix)
        {
            Sufix = sufix;            
            // LoadBg only sizes the widget once Start has assigned TextureBg.
            if (TextureBg != null)
            {
                TextureNormal = Resources.Load(sufix + Path + Normal) as Texture;
                if (TextureNormal == null)
                {
                    Debug.Log(sufix + Path + Normal);
                }
                TexturePressed = Resources.Load(sufix + Path + Pressed) as Texture;
                if (TexturePressed == null)
                {
                    Debug.Log( sufix + Path  + Pressed);
                }                
                TextureBg.mainTexture = TextureNormal;                
                TextureBg.height = TextureNormal.height;
                TextureBg.width = TextureNormal.width;                
                // The touch area follows the texture size.
                Collider.size = new Vector3(TextureBg.width, TextureBg.height);
                if (ButtonOffset != null)
                {
                    // The pressed offset moves down by a fifteenth of the height: 150 gives 10.
                    ButtonOffset.pressed.Set(0,-TextureBg.height/15f,0);
                }
            }            
        }

        protected virtual void OnDisable()
        {
            if (TextureBg != null)
            {
                // Texture references are dropped while disabled. OnEnable reloads them from Sufix.
                TextureBg.mainTexture = null;
            }
            TextureNormal = null;
            TexturePressed = null;
        }

        protected virtual void OnPress(bool isPressed)
        {
            // FrameEnable tracks the held state, alongside the texture swap.
            if (isPressed)
            {
                FrameEnable = true;
                TextureBg.mainTexture = TexturePressed;
            }
            else
            {
                FrameEnable = false;
                TextureBg.mainTexture = TextureNormal;
            }
        }
    }
}
