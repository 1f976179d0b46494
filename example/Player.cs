// Unity's part as the host: starts the scene, runs frames at 60 per second, feeds the touches of a
// player's fingers and the back key, and lists what is on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

namespace Example
{
    public class Player
    {
        public const float FrameTime = 1f / 60;

        private readonly Dictionary<int, Touch> _fingers = new Dictionary<int, Touch>();
        public Scene Scene { get; private set; }

        /// <summary>
        /// A new run of the game: the engine and the game's statics as at an application start,
        /// the preferences and leaderboard read from dataPath, then the scene and its first frame.
        /// </summary>
        public static Player Start(int width, int height, string dataPath, int? seed = null)
        {
            EngineHost.Reset(dataPath);
            Screen.SetResolution(width, height, true);
            MusicControll.State = null;
            FxControll.State = null;
            MainController.RandomFunc = seed == null ? new System.Random() : new System.Random(seed.Value);
            var player = new Player {Scene = Scene.Build()};
            player.Frames(1);
            return player;
        }

        public bool Quit
        {
            get { return EngineHost.QuitRequested; }
        }

        public void Frames(int count)
        {
            for (var i = 0; i < count && !Quit; i++)
            {
                Input.SetTouches(_fingers.Values.ToArray());
                EngineHost.Step(FrameTime);
                foreach (var finger in _fingers.Values.ToArray())
                {
                    if (finger.phase == TouchPhase.Ended)
                    {
                        _fingers.Remove(finger.fingerId);
                    }
                    else
                    {
                        _fingers[finger.fingerId] = new Touch
                        {
                            fingerId = finger.fingerId,
                            position = finger.position,
                            phase = TouchPhase.Stationary
                        };
                    }
                }
            }
        }

        public void Wait(float seconds)
        {
            Frames((int) Math.Round(seconds / FrameTime));
        }

        public void Down(int finger, float x, float y)
        {
            _fingers[finger] = new Touch {fingerId = finger, position = new Vector2(x, y), phase = TouchPhase.Began};
            Frames(1);
        }

        public void Move(int finger, float x, float y)
        {
            var last = _fingers[finger];
            var position = new Vector2(x, y);
            _fingers[finger] = new Touch
            {
                fingerId = finger,
                position = position,
                deltaPosition = position - last.position,
                deltaTime = FrameTime,
                phase = TouchPhase.Moved
            };
            Frames(1);
        }

        public void Up(int finger)
        {
            var last = _fingers[finger];
            last.phase = TouchPhase.Ended;
            last.deltaPosition = new Vector2(0, 0);
            _fingers[finger] = last;
            Frames(1);
        }

        public void Back()
        {
            Input.SetKeyUp(KeyCode.Escape);
            Frames(1);
        }

        /// <summary>
        /// A press and lift on an object, at its place on the screen.
        /// </summary>
        public void Tap(GameObject target)
        {
            var point = ScreenPoint(target.transform.position);
            Down(9, point.x, point.y);
            Up(9);
        }

        public static Vector2 ScreenPoint(Vector3 world)
        {
            var unit = Screen.height / 2f;
            return new Vector2(world.x * unit + Screen.width / 2f, world.y * unit + Screen.height / 2f);
        }

        /// <summary>
        /// The screen as text: every widget drawn on it with its kind, screen rectangle and content,
        /// then the GUI labels.
        /// </summary>
        public string Show()
        {
            var text = new StringBuilder();
            foreach (var widget in UnityEngine.Object.FindObjectsOfType<UIWidget>().Where(w => w.enabled && w.color.a > 0 && w.GetType() != typeof(UIWidget)))
            {
                var origin = ScreenPoint(widget.transform.position);
                var scale = widget.transform.lossyScale * (Screen.height / 2f);
                var width = Math.Abs(widget.width * scale.x);
                var height = Math.Abs(widget.height * scale.y);
                var bottomLeft = widget.pivot == UIWidget.Pivot.BottomLeft;
                var left = bottomLeft ? origin.x : origin.x - width / 2;
                var bottom = bottomLeft ? origin.y : origin.y - height / 2;
                if (left >= Screen.width || bottom >= Screen.height || left + width <= 0 || bottom + height <= 0)
                {
                    continue;
                }
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1} [{2:0},{3:0} {4:0}x{5:0}] {6}",
                                              widget.gameObject.name, widget.GetType().Name, left, bottom, width, height, Content(widget)));
            }
            foreach (var label in GUI.Labels)
            {
                text.AppendLine("  GUI \"" + label + "\"");
            }
            return text.ToString();
        }

        private static string Content(UIWidget widget)
        {
            var label = widget as UILabel;
            if (label != null)
            {
                return "\"" + label.text + "\"";
            }
            var sprite = widget as UISprite;
            if (sprite != null)
            {
                return "sprite " + sprite.spriteName;
            }
            var texture = widget as UITexture;
            return "texture " + (texture.mainTexture != null ? texture.mainTexture.name : "-");
        }
    }
}
