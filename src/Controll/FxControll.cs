/*
 * A sound effects on/off button. The static State is shared by all instances and saved in
 * PlayerPrefs as 1 or 0, defaulting to on; each click flips it, saves it, swaps the button
 * texture, resizes the collider to match and notifies the sound controller.
 */
using Assets.Sources.Scripts.Window;
using UnityEngine;

namespace Assets.Sources.Scripts.Controll
{
  public class FxControll : MonoBehaviour
  {
    private const string KeyFx = "key_Fx";

    public static bool? State;

    public int Depth;

    public string PathEnabled;

    public string PathDisabled;

    private UITexture _texture;

    private BoxCollider _collider;

    /// <summary>
    /// Adds a UITexture or BoxCollider if missing, so LoadBg has both to work with.
    /// </summary>
    void Awake()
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

      State = GetValue();
    }

    public void Start()
    {
      LoadBg();
    }

    private void SaveValue()
    {
      var value = State.Value ? 1 : 0;
      PlayerPrefs.SetInt(KeyFx, value);
      PlayerPrefs.Save();
    }

    void OnClick()
    {
      State = !State;
      SaveValue();
      LoadBg();
    }

    private void LoadBg()
    {
      if (_texture != null)
      {
        // Resource path is MainController's PathSufix prefixed to the chosen path.
        string path = State.Value ? PathEnabled : PathDisabled;
        path = MainController.Instance.PathSufix + path;
        var tex = Resources.Load(path) as Texture;
        _texture.mainTexture = tex;
        _texture.height = tex.height;
        _texture.width = tex.width;
        _collider.size = new Vector3(_texture.width, _texture.height);
      }

      // Runs on Start and on each click, even without a texture.
      MainController.Instance.SoundFxContoll.FxToogle();
    }
    public static bool GetValue()
    {
      if (State == null)
      {
        // Read only once, when State is still null; a missing key counts as enabled.
        State = PlayerPrefs.GetInt(KeyFx, 1) == 1;
      }
      return State.Value;
    }

  }
}
