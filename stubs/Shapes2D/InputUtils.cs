// Stand-in for the Shapes2D plugin's demo input helper (plain C# replacement, not Shapes2D): one mouse or touch press in screen and world space.
using UnityEngine;

namespace Shapes2D
{
    public static class InputUtils
    {
        public static bool MouseDownOrTap()
        {
            return Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
        }

        public static Vector3 MouseOrTapPosition()
        {
            if (Input.touchCount > 0)
                return Input.GetTouch(0).position;
            return Input.mousePosition;
        }

        // The point under a screen position on the z = 0 plane, through the main camera.
        public static Vector3 InputToWorldPosition(Vector3 p)
        {
            Vector3 world = Camera.main.ScreenToWorldPoint(p);
            world.z = 0f;
            return world;
        }
    }
}
