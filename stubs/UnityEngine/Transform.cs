// Stand-in for the Unity engine, not Unity: Transform, with world positions through the parents'
// scale and position (rotation is kept but not applied).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        /// <summary>
        /// Setting the parent keeps the world position and scale, as the engine does.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                var worldPosition = position;
                var worldScale = lossyScale;
                SetParentQuiet(value);
                position = worldPosition;
                localScale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
                EngineHost.Sync(gameObject);
            }
        }

        internal void SetParentQuiet(Transform value)
        {
            if (_parent != null)
            {
                _parent.Children.Remove(this);
            }
            _parent = value;
            if (value != null)
            {
                value.Children.Add(this);
            }
        }

        public Transform Find(string childName)
        {
            return Children.Find(c => c.gameObject.name == childName);
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Divide(point - position, lossyScale);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
