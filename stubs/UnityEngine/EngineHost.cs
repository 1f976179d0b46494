// Stand-in for the Unity engine, not Unity: the player loop that the host drives one frame at a
// time, and coroutines as the engine runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();
        private static bool _sceneLoaded;
        internal static int FrameCount;

        /// <summary>
        /// Folder of the PlayerPrefs and leaderboard files.
        /// </summary>
        public static string DataPath = Path.Combine(Environment.CurrentDirectory, "save");

        /// <summary>
        /// Set by Application.Quit; the host ends the run.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Drops every object, coroutine, input, loaded asset and saved preference held in memory,
        /// for a new scene.
        /// </summary>
        public static void Reset(string dataPath)
        {
            DataPath = dataPath;
            Objects.Clear();
            Coroutines.Clear();
            _sceneLoaded = false;
            FrameCount = 0;
            QuitRequested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.SetTouches();
            Resources.Clear();
            PlayerPrefs.Clear();
            Social.Clear();
            GUI.Labels.Clear();
        }

        /// <summary>
        /// One frame: the scene's Awake and OnEnable on the first, then Start, Update, coroutines,
        /// OnGUI and the end of the frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            if (!_sceneLoaded)
            {
                _sceneLoaded = true;
                foreach (var gameObject in Objects.ToArray())
                {
                    SyncOne(gameObject);
                }
            }
            RunStarts();
            InvokeStarted("Update");
            ResumeCoroutines(false);
            GUI.Labels.Clear();
            InvokeStarted("OnGUI");
            ResumeCoroutines(true);
            Input.EndFrame();
        }

        /// <summary>
        /// Calls the method on every started script that is still running when its turn comes.
        /// </summary>
        private static void InvokeStarted(string methodName)
        {
            foreach (var behaviour in LiveBehaviours().Where(b => b.Started).ToArray())
            {
                if (IsRunning(behaviour))
                {
                    Invoke(behaviour, methodName);
                }
            }
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return Objects.Where(o => o.Live).SelectMany(o => o.Components.OfType<MonoBehaviour>());
        }

        private static bool IsRunning(Behaviour behaviour)
        {
            return !behaviour.IsDestroyed && behaviour.enabled && behaviour.gameObject.Live;
        }

        private static void RunStarts()
        {
            while (true)
            {
                var pending = LiveBehaviours().Where(b => !b.Started && b.enabled).ToArray();
                if (pending.Length == 0)
                {
                    return;
                }
                foreach (var behaviour in pending)
                {
                    if (IsRunning(behaviour) && !behaviour.Started)
                    {
                        behaviour.Started = true;
                        Invoke(behaviour, "Start");
                    }
                }
            }
        }

        /// <summary>
        /// Brings the object and its children in line with their activeInHierarchy: Awake once and
        /// OnEnable when they become active, OnDisable and their coroutines stopped when not.
        /// Before the first frame the scene is still loading and nothing is called.
        /// </summary>
        internal static void Sync(GameObject gameObject)
        {
            if (!_sceneLoaded)
            {
                return;
            }
            SyncOne(gameObject);
            foreach (var child in gameObject.transform.Children.ToArray())
            {
                Sync(child.gameObject);
            }
        }

        private static void SyncOne(GameObject gameObject)
        {
            var active = gameObject.activeInHierarchy;
            if (active == gameObject.Live)
            {
                return;
            }
            gameObject.Live = active;
            foreach (var behaviour in gameObject.Components.OfType<Behaviour>().ToArray())
            {
                if (active)
                {
                    Awaken(gameObject, behaviour);
                    continue;
                }
                if (behaviour.Awoken && behaviour.enabled)
                {
                    Invoke(behaviour, "OnDisable");
                }
                StopCoroutines(behaviour);
            }
        }

        internal static void Awaken(GameObject gameObject, Component component)
        {
            var behaviour = component as Behaviour;
            if (!_sceneLoaded || behaviour == null || !gameObject.Live || behaviour.IsDestroyed)
            {
                return;
            }
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Invoke(behaviour, "Awake");
            }
            if (behaviour.enabled && gameObject.Live)
            {
                Invoke(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Calls a script's method by name, public or not, with no argument or one.
        /// </summary>
        internal static void Invoke(Component target, string methodName, object argument = null)
        {
            var key = target.GetType().FullName + "." + methodName;
            MethodInfo method;
            if (!Methods.TryGetValue(key, out method))
            {
                for (var type = target.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                 .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                Methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            var arguments = method.GetParameters().Length == 1 ? new[] {argument} : null;
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (!owner.gameObject.Live)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive");
                coroutine.Done = true;
                return coroutine;
            }
            Coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in Coroutines.Where(c => c.Routine == routine))
            {
                coroutine.Done = true;
            }
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (var coroutine in Coroutines.Where(c => c.Owner == (object) owner))
            {
                coroutine.Done = true;
            }
        }

        /// <summary>
        /// null waits for the next frame, WaitForSeconds for game time, WaitForEndOfFrame for the
        /// end of this frame.
        /// </summary>
        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (coroutine.Done)
                {
                    continue;
                }
                var wait = coroutine.Wait;
                bool resume;
                if (endOfFrame)
                {
                    resume = wait is WaitForEndOfFrame;
                }
                else if (wait is WaitForSeconds)
                {
                    resume = FrameCount > coroutine.Frame && Time.time >= coroutine.Time + ((WaitForSeconds) wait).Seconds;
                }
                else if (wait is Coroutine)
                {
                    resume = ((Coroutine) wait).Done;
                }
                else
                {
                    resume = !(wait is WaitForEndOfFrame) && FrameCount > coroutine.Frame;
                }
                if (resume)
                {
                    coroutine.MoveNext();
                }
            }
            Coroutines.RemoveAll(c => c.Done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal object Wait;
        internal int Frame;
        internal float Time;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }

        internal void MoveNext()
        {
            if (Owner.IsDestroyed || !Routine.MoveNext())
            {
                Done = true;
                return;
            }
            Wait = Routine.Current;
            Frame = EngineHost.FrameCount;
            Time = UnityEngine.Time.time;
        }
    }
}
