/*
 * Plays a smoke puff on its game object: StartAnimation activates it and runs three Storyboard
 * components at once, one fading the sprite's alpha from 0.8 to 0, one moving the object between
 * two offsets from a given point, and one shrinking the sprite from MaxScale to MinScale. Each
 * animation keeps its storyboard in its own field and destroys any storyboard still held there
 * before adding a new one. It clears that field when its storyboard completes. Tick callbacks
 * write the interpolated value straight onto the sprite's color, the object's position or the
 * sprite's scale.
 */
using System;
using System.Linq;
using Assets.Sources.Scripts.Animations;
using UnityEngine;
using Random = UnityEngine.Random;


namespace Assets.Sources.Scripts.Explosion {
  public class SmokeElement: MonoBehaviour {
    private Storyboard _animationHide;
    public UISprite SpriteObj;
    public Vector3 StartPosition;
    public Vector3 EndPosition;
    public float Duration;
    public float MinScale;
    public float MaxScale;

    private Storyboard _animationShift;
    private Storyboard _animationScale;

    /// <summary>
    /// StartPosition and EndPosition are offsets added to the given position. Duration is passed as
    /// milliseconds, so with Duration 1000 the fade and shrink run 1000 ms while the move runs 800
    /// ms and stops first.
    /// </summary>
    public void StartAnimation(Vector3 position)
    {
      gameObject.SetActive(true);
      HideAnimation(Duration);
      var startPosition = StartPosition + position;
      var endPosition = EndPosition + position;
      ShiftAnimation(startPosition, endPosition, Duration * 0.8f);
      ScaleAnimation(Duration);
    }

    private void HideAnimation(float time)
    {
      var startValue = 0.8f;
      var endValue = 0f;

      if (_animationHide != null)
      {
        Destroy(_animationHide);
      }
      _animationHide = gameObject.AddComponent<Storyboard>();

      // The sprite is shown at 0.8 alpha before Begin, so it is visible at the starting opacity
      // even before the first tick.
      SpriteObj.color = new Color(1f, 1f, 1f, startValue);
      SpriteObj.enabled = true;

      var animation = new DoubleAnimation {
        Duration = TimeSpan.FromMilliseconds(time), From = startValue, To = endValue, BeginTime = TimeSpan.FromMilliseconds(0)
      };
      animation.EasingFunction = new EasingFunction.Linear();
      animation.EasingFunction.EasingMode = EasingFunction.EasingMode.EaseIn;
      animation.Tick += value => {
        SpriteObj.color = new Color(1f, 1f, 1f, (float)value);
      };

      _animationHide.Completed += (sender, e) =>
      {
        // Once the storyboard completes the field is cleared, so a later run does not call Destroy
        // on it.
        _animationHide = null;
      };

      _animationHide.Children.Add(animation);
      _animationHide.Begin();
    }

    private void ScaleAnimation(float time)
    {
      var startValue = MaxScale;
      var endValue = MinScale;

      if (_animationScale != null)
      {
        Destroy(_animationScale);
      }
      _animationScale = gameObject.AddComponent<Storyboard>();

      // Setting MaxScale up front keeps the sprite from showing its previous size until the first
      // tick.
      SpriteObj.transform.localScale = Vector3.one * startValue;

      var animation = new Vector3Animation {
        Duration = TimeSpan.FromMilliseconds(time), From = Vector3.one * startValue, To = Vector3.one * endValue, BeginTime = TimeSpan.FromMilliseconds(0)
      };
      animation.EasingFunction = new EasingFunction.Linear();
      animation.EasingFunction.EasingMode = EasingFunction.EasingMode.EaseIn;
      animation.Tick += value => {
        SpriteObj.transform.localScale = (Vector3)value;
      };

      _animationScale.Completed += (sender, e) =>
      {
        _animationScale = null;
      };

      _animationScale.Children.Add(animation);
      _animationScale.Begin();
    }

    private void ShiftAnimation(Vector3 from, Vector3 to, float time)
    {
      if (_animationShift != null)
      {
        Destroy(_animationShift);
      }
      _animationShift = gameObject.AddComponent<Storyboard>();

      // Snapping to the start point here keeps the object from showing at its old position until
      // the first tick.
      gameObject.transform.position = from;

      var animation = new Vector3Animation {
        Duration = TimeSpan.FromMilliseconds(time), From = from, To = to, BeginTime = TimeSpan.FromMilliseconds(0)
      };
      animation.EasingFunction = new EasingFunction.Linear();
      animation.EasingFunction.EasingMode = EasingFunction.EasingMode.EaseIn;
      animation.Tick += value => {
        gameObject.transform.position = (Vector3)value;
      };

      _animationShift.Completed += (sender, e) =>
      {
        _animationShift = null;
      };

      _animationShift.Children.Add(animation);
      _animationShift.Begin();
    }
  }
}
