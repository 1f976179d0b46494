/*
 * Works as the music toggle button. The state is stored in PlayerPrefs, with music on by default.
 * Each click flips it, saves it and reloads the button image from the enabled or disabled path
 * under the screen-profile prefix.
 */
#region

using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class MusicControll : MonoBehaviour
    {
        private const string KeyMusic = "key_Music";
        /// <summary>
        /// Static so that GetValue can answer before any instance runs Awake; stays null until
        /// first read.
        /// </summary>
        public static bool? State;

        public int Depth;
        public string PathEnabled;
        public string PathDisabled;

        private UITexture _texture;
        private BoxCollider _collider;


        private void Awake()
        {
            _texture = gameObject.GetComponent<UITexture>();
            if (_texture == null)
            {
                _texture = gameObject.AddComponent<UITexture>();
            }
            _texture.depth = Depth;

            _collider = gameObject.GetComponent<BoxCollider>();
            if (_collider == null)
            {
                _collider = gameObject.AddComponent<BoxCollider>();
            }
            State = PlayerPrefs.GetInt(KeyMusic, 1) == 1;
        }

        public void Start()
        {
            LoadBg();
        }

        private void SaveValue()
        {
            var savedStr = State.Value ? 1 : 0;
            PlayerPrefs.SetInt(KeyMusic, savedStr);
            PlayerPrefs.Save();
        }

        private void OnClick()
        {
            State = !State;
            LoadBg();
            SaveValue();
        }

        /// <summary>
        /// Sizes the texture and collider to the loaded image, then calls MusicToogle, so each load
        /// also runs the sound controller's toggle.
        /// </summary>
        private void LoadBg()
        {
            if (_texture != null)
            {
                var path = State.Value ? PathEnabled : PathDisabled;
                path = MainController.Instance.PathSufix + path;
                var t = Resources.Load(path) as Texture;
                _texture.mainTexture = t;
                _texture.height = t.height;
                _texture.width = t.width;
                _collider.size = new Vector3(_texture.width, _texture.height);
            }
            MainController.Instance.SoundFxContoll.MusicToogle();
        }

        /// <summary>
        /// Loads the stored state on first use.
        /// </summary>
        public static bool GetValue()
        {
            if (State == null)
            {
                State = PlayerPrefs.GetInt(KeyMusic, 1) == 1;
            }
            return State.Value;
        }
    }
}
