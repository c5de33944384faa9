// Stand-in for Unity's UnityEngine.RectTransformUtility (plain C# replacement, not Unity).
namespace UnityEngine
{
    /// <summary>Screen and rect conversions. With no camera (overlay canvases) screen space is the canvas's world space.</summary>
    public sealed class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 screen = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(screen.x, screen.y);
        }

        /// <summary>Where the screen point's ray meets the rect's plane; false when it runs parallel to it.</summary>
        static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // With no camera the point just takes the rect's z and ignores the rect's rotation.
            // Unity instead casts a ray along +z onto the rect's tilted plane, so a rotated rect
            // gives different points here.
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
                return true;
            }
            Ray ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
            Vector3 normal = rect.rotation * Vector3.back;
            float denominator = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(denominator) < 1e-6f)
            {
                worldPoint = Vector3.zero;
                return false;
            }
            float distance = Vector3.Dot(rect.position - ray.origin, normal) / denominator;
            worldPoint = ray.origin + ray.direction * distance;
            return distance >= 0f;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 worldPoint;
            if (ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint))
            {
                Vector3 local = rect.InverseTransformPoint(worldPoint);
                localPoint = new Vector2(local.x, local.y);
                return true;
            }
            localPoint = Vector2.zero;
            return false;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 localPoint;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out localPoint) && rect.rect.Contains(localPoint);
        }
    }
}
