// Stand-in for the Unity engine, not Unity: GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        /// <summary>
        /// activeInHierarchy as the player loop last saw it; Awake, OnEnable and OnDisable follow
        /// its changes.
        /// </summary>
        internal bool Live;
        private bool _activeSelf;
        public bool isStatic;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
            EngineHost.Sync(this);
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            _activeSelf = active;
            transform = new Transform();
            Attach(transform);
            EngineHost.Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return _activeSelf && !IsDestroyed
                       && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            EngineHost.Sync(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            Components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component) Activator.CreateInstance(type);
            Attach(component);
            EngineHost.Awaken(this, component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
        {
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.IsDestroyed)
                {
                    EngineHost.Invoke(behaviour, methodName, value);
                }
            }
        }

        internal void DestroyComponent(Component component)
        {
            var behaviour = component as Behaviour;
            if (behaviour != null && Live && behaviour.Awoken && behaviour.enabled)
            {
                EngineHost.Invoke(behaviour, "OnDisable");
            }
            EngineHost.StopCoroutines(component);
            Components.Remove(component);
            component.IsDestroyed = true;
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.Children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (var component in Components.ToArray())
            {
                DestroyComponent(component);
            }
            Live = false;
            IsDestroyed = true;
            EngineHost.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool Awoken;
        internal bool Started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (Awoken && gameObject.Live)
                {
                    EngineHost.Invoke(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal void SetEnabledQuiet(bool value)
        {
            _enabled = value;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineHost.StopCoroutine(routine);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
