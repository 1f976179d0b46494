// Stand-in for the Unity engine, not Unity: time, screen and input, fed by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int newWidth, int newHeight, bool fullscreen)
        {
            width = newWidth;
            height = newHeight;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] _touches = new Touch[0];
        private static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();

        public static Touch[] touches
        {
            get { return _touches.ToArray(); }
        }

        public static int touchCount
        {
            get { return _touches.Length; }
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeysUp.Contains(key);
        }

        /// <summary>
        /// The host's feed: the touches of the next frame.
        /// </summary>
        public static void SetTouches(params Touch[] frameTouches)
        {
            _touches = frameTouches;
        }

        /// <summary>
        /// The host's feed: a key released in the next frame.
        /// </summary>
        public static void SetKeyUp(KeyCode key)
        {
            KeysUp.Add(key);
        }

        internal static void EndFrame()
        {
            KeysUp.Clear();
        }
    }
}
