// Stand-in for the Unity engine, not Unity: Object with Instantiate's copy and Destroy, and the
// engine's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool IsDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.IsDestroyed;
            var bNull = ReferenceEquals(b, null) || b.IsDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Copies the game object of the original with its children and components; references
        /// inside the copy to copied parts point at the copies. The copy stands at the root, where
        /// the original stood in the world.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            EngineHost.Sync(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.activeSelf);
            copy.isStatic = source.isStatic;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var component in source.Components)
            {
                if (!(component is Transform))
                {
                    var c = (Component) Activator.CreateInstance(component.GetType());
                    var behaviour = component as Behaviour;
                    if (behaviour != null)
                    {
                        ((Behaviour) c).SetEnabledQuiet(behaviour.enabled);
                    }
                    copy.Attach(c);
                    map[component] = c;
                }
            }
            foreach (var child in source.transform.Children)
            {
                CopyTree(child.gameObject, map).transform.SetParentQuiet(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies the fields that the engine serializes: public or [SerializeField], not delegates.
        /// </summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || field.GetCustomAttribute<NonSerializedAttribute>() != null
                        || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    field.SetValue(to, MapValue(field.GetValue(from), map));
                }
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            var unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList) Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(MapValue(item, map));
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.IsDestroyed)
            {
                return;
            }
            var gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.DestroyTree();
                gameObject.transform.SetParentQuiet(null);
                return;
            }
            var component = obj as Component;
            if (component != null)
            {
                component.gameObject.DestroyComponent(component);
            }
            obj.IsDestroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.Objects.Where(o => o.Live).SelectMany(o => o.Components.OfType<T>()).ToArray();
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }
}
