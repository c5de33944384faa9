/*
 * Animates a Shape's mouth by swinging its start angle between 0 and degrees at speed degrees per
 * second, with the end angle mirrored.
 */
using UnityEngine;

namespace Shapes2D {
    public class PacMan : MonoBehaviour {

        private Shape shape;
        private bool dir;

        public float degrees = 20;
        public float speed = 45;

        private void Awake()
        {
            shape = GetComponent<Shape>();
        }

        // Update is called once per frame
        void Update() {
           float move = Time.deltaTime * speed * (dir ? 1 : -1);
           shape.settings.startAngle = Mathf.Clamp(shape.settings.startAngle + move,0,degrees);
           // Mirroring keeps the gap symmetric; a start angle of 20 gives an end angle of 340.
           shape.settings.endAngle = 360 - shape.settings.startAngle;


            // The clamp holds the angle at a bound for a frame, and that frame flips the direction
            // once per swing.
            if (shape.settings.startAngle >= degrees || shape.settings.startAngle == 0) {
                dir = !dir;
            }
        }
    }
}
