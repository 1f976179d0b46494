// Stand-in for the Unity engine, not Unity: colliders, the orthographic camera (screen height = 2
// world units) and raycasts along the camera's view.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unit = Screen.height / 2f;
            var camera = transform.position;
            return new Vector3(camera.x + (position.x - Screen.width / 2f) / unit,
                               camera.y + (position.y - Screen.height / 2f) / unit,
                               position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(position);
            origin.z = transform.position.z;
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest (smallest z) enabled box collider of an active object under the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var found = false;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                var scale = box.transform.lossyScale;
                var center = box.transform.TransformPoint(box.center);
                if (Mathf.Abs(ray.origin.x - center.x) > Mathf.Abs(box.size.x * scale.x) / 2
                    || Mathf.Abs(ray.origin.y - center.y) > Mathf.Abs(box.size.y * scale.y) / 2)
                {
                    continue;
                }
                if (!found || center.z < hitInfo.point.z)
                {
                    found = true;
                    hitInfo.collider = box;
                    hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, center.z);
                }
            }
            return found;
        }
    }
}
