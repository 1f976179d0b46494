using UnityEngine;

namespace Assets.Sources.Scripts.Rewind
{
    /// <summary>
    /// One segment of a rewind line: from, to, its time in milliseconds and whether it runs back.
    /// </summary>
    [System.Serializable]
    public class TypeLines
    {
        public Vector3 From;
        public Vector3 To;
        public float Time;
        public bool AutoReverse;
    }
}
