// Stand-in for Unity's UnityEngine.Camera (plain C# replacement, not Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    // An orthographic camera over the whole screen: it sees orthographicSize world units above and below
    // its centre, and that times Screen.width / Screen.height to each side, looking along its forward axis.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        private static readonly List<Camera> cameras = new List<Camera>();

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in cameras)
                {
                    if (camera == null || !camera.enabled || !camera.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                    if (first == null)
                    {
                        first = camera;
                    }
                }
                return first;
            }
        }

        private static float aspect { get { return Screen.width / (float)Screen.height; } }

        // z of the result is the distance in front of the camera.
        private Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        private Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (orthographicSize * aspect) + 1f) * 0.5f, (local.y / orthographicSize + 1f) * 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
        }

        // Starts on the near plane under the screen point and runs along the camera's forward axis.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane)), transform.rotation * Vector3.forward);
        }

        private void OnEnable()
        {
            if (!cameras.Contains(this))
            {
                cameras.Add(this);
            }
        }

        private void OnDisable()
        {
            cameras.Remove(this);
        }

        private void OnDestroy()
        {
            cameras.Remove(this);
        }

        internal static void ResetAll()
        {
            cameras.Clear();
        }
    }
}
