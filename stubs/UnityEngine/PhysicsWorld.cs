// Part of the stand-in for Unity (not Unity): the plain physics and mouse events behind Physics, Rigidbody and the colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    // Bodies are damped by their drag and move by their velocity each fixed step (no gravity, no solver). Colliders are their world
    // axis-aligned bounds; two that overlap, where at least one side carries a rigidbody, get
    // OnTrigger* (one is a trigger) or OnCollision* (neither is) Enter/Stay/Exit messages, and the 2D forms.
    internal static class PhysicsWorld
    {
        private sealed class Shape
        {
            public Component collider;
            public Component body;
            public bool trigger;
            public Bounds bounds;
        }

        private sealed class Contact
        {
            public Shape a;
            public Shape b;
        }

        private static readonly Dictionary<long, Contact> contacts3D = new Dictionary<long, Contact>();
        private static readonly Dictionary<long, Contact> contacts2D = new Dictionary<long, Contact>();
        private static GameObject pressed;

        public static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    body.velocity *= Mathf.Max(0f, 1f - body.drag * dt);
                    body.transform.position += body.velocity * dt;
                }
            }
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // Kinematic 2D bodies stay still here, but in Unity a kinematic Rigidbody2D still
                // moves by its velocity. 2D bodies also get no drag here, though Unity's
                // Rigidbody2D applies its drag.
                if (!body.isKinematic)
                {
                    body.transform.position += (Vector3)(body.velocity * dt);
                }
            }

            List<Shape> shapes = new List<Shape>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider.enabled)
                {
                    shapes.Add(new Shape { collider = collider, body = collider.attachedRigidbody, trigger = collider.isTrigger, bounds = collider.bounds });
                }
            }
            Collide(shapes, contacts3D, false);

            shapes = new List<Shape>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (collider.enabled)
                {
                    shapes.Add(new Shape { collider = collider, body = collider.attachedRigidbody, trigger = collider.isTrigger, bounds = collider.bounds });
                }
            }
            Collide(shapes, contacts2D, true);
        }

        // OnMouseDown to the object under Input.mousePosition, then OnMouseDrag while the button is held
        // and OnMouseUp when it is released, both to that same object.
        public static void DispatchMouse()
        {
            // Only these three messages are sent. Unity also sends OnMouseEnter, OnMouseOver,
            // OnMouseExit and OnMouseUpAsButton.
            if (Input.GetMouseButtonDown(0))
            {
                pressed = PickUnderMouse();
                Send(pressed, "OnMouseDown", null);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Send(pressed, "OnMouseUp", null);
                pressed = null;
            }
            else if (Input.GetMouseButton(0))
            {
                Send(pressed, "OnMouseDrag", null);
            }
        }

        public static void Reset()
        {
            contacts3D.Clear();
            contacts2D.Clear();
            pressed = null;
            Camera.ResetAll();
            LayerMask.ResetNames();
        }

        // Nearest enabled collider on the mask whose bounds the ray enters; a ray starting inside a box misses it.
        internal static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = maxDistance;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || ((1 << collider.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                Bounds bounds = collider.bounds;
                float distance;
                if (bounds.Contains(ray.origin) || !bounds.IntersectRay(ray, out distance) || distance > best)
                {
                    continue;
                }
                best = distance;
                found = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = collider };
            }
            return found;
        }

        private static GameObject PickUnderMouse()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return null;
            }
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            float best = camera.farClipPlane - camera.nearClipPlane;
            GameObject picked = null;
            RaycastHit hit;
            if (Raycast(ray, out hit, best, Physics.DefaultRaycastLayers))
            {
                best = hit.distance;
                picked = hit.collider.gameObject;
            }
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                float distance;
                if (collider.enabled && collider.gameObject.layer != 2 && collider.bounds.IntersectRay(ray, out distance) && distance <= best)
                {
                    best = distance;
                    picked = collider.gameObject;
                }
            }
            return picked;
        }

        private static void Collide(List<Shape> shapes, Dictionary<long, Contact> contacts, bool flat)
        {
            Dictionary<long, Contact> current = new Dictionary<long, Contact>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i];
                    Shape b = shapes[j];
                    // Whether a body is kinematic plays no part here, so a kinematic body touching
                    // a static collider gets OnCollision messages. Unity sends collision messages
                    // only when at least one side has a non-kinematic rigidbody, though trigger
                    // messages still fire.
                    if ((a.body == null && b.body == null) || (a.body != null && ReferenceEquals(a.body, b.body)) || !Overlap(a.bounds, b.bounds, flat))
                    {
                        continue;
                    }
                    current[Key(a.collider, b.collider)] = new Contact { a = a, b = b };
                }
            }

            HashSet<Component> present = new HashSet<Component>();
            foreach (Shape shape in shapes)
            {
                present.Add(shape.collider);
            }

            List<KeyValuePair<Contact, string>> events = new List<KeyValuePair<Contact, string>>();
            foreach (KeyValuePair<long, Contact> pair in current)
            {
                events.Add(new KeyValuePair<Contact, string>(pair.Value, contacts.ContainsKey(pair.Key) ? "Stay" : "Enter"));
            }
            // A pair that drops out because a side was disabled or deactivated ends without Exit, as in Unity.
            foreach (KeyValuePair<long, Contact> pair in contacts)
            {
                if (!current.ContainsKey(pair.Key) && present.Contains(pair.Value.a.collider) && present.Contains(pair.Value.b.collider))
                {
                    events.Add(new KeyValuePair<Contact, string>(pair.Value, "Exit"));
                }
            }

            contacts.Clear();
            foreach (KeyValuePair<long, Contact> pair in current)
            {
                contacts[pair.Key] = pair.Value;
            }

            foreach (KeyValuePair<Contact, string> e in events)
            {
                SendContact(e.Key.a, e.Key.b, e.Value, flat);
                SendContact(e.Key.b, e.Key.a, e.Value, flat);
            }
        }

        private static void SendContact(Shape self, Shape other, string phase, bool flat)
        {
            if (!Live(self.collider) || !Live(other.collider))
            {
                return;
            }
            bool trigger = self.trigger || other.trigger;
            string message = "On" + (trigger ? "Trigger" : "Collision") + phase + (flat ? "2D" : "");
            object argument;
            if (trigger)
            {
                argument = other.collider;
            }
            else if (flat)
            {
                argument = new Collision2D { collider = (Collider2D)other.collider, rigidbody = (Rigidbody2D)other.body };
            }
            else
            {
                // Only the other collider and rigidbody are filled in here. Unity's Collision also
                // carries contact points and relative velocity.
                argument = new Collision { collider = (Collider)other.collider, rigidbody = (Rigidbody)other.body };
            }
            GameObject target = self.collider.gameObject;
            Send(target, message, argument);
            if (self.body != null && self.body.gameObject != target && Live(self.collider) && Live(other.collider))
            {
                Send(self.body.gameObject, message, argument);
            }
        }

        private static void Send(GameObject target, string message, object argument)
        {
            if (target != null && target.activeInHierarchy)
            {
                target.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static bool Live(Component collider)
        {
            if (collider == null || !collider.gameObject.activeInHierarchy)
            {
                return false;
            }
            Collider collider3D = collider as Collider;
            return collider3D != null ? collider3D.enabled : ((Collider2D)collider).enabled;
        }

        private static bool Overlap(Bounds a, Bounds b, bool flat)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y
                && (flat || (amin.z <= bmax.z && amax.z >= bmin.z));
        }

        private static long Key(Component a, Component b)
        {
            int x = a.GetInstanceID();
            int y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }
    }
}
