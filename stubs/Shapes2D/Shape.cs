// Stand-in for the Shapes2D plugin's Shape component (plain C# replacement, not Shapes2D): keeps the shape settings; nothing is drawn.
using System;
using UnityEngine;

namespace Shapes2D
{
    public class Shape : MonoBehaviour
    {
        public ShapeSettings settings = new ShapeSettings();
    }

    [Serializable]
    public class ShapeSettings
    {
        // An ellipse drawn from startAngle to endAngle (degrees), so 0..360 is whole.
        public float startAngle;
        public float endAngle = 360f;
        public Color outlineColor = Color.black;
        public float outlineSize;
    }
}
