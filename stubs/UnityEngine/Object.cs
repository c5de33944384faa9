// Stand-in for Unity's UnityEngine.Object (plain C# replacement, not Unity): identity, fake null after Destroy, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;

        int instanceId = ++nextInstanceId;
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }

        internal virtual void SetName(string value) { objectName = value; }

        internal virtual bool IsAlive { get { return !destroyed; } }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o is null && other != null)
            {
                return false;
            }
            return Compare(this, o);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool Compare(Object x, Object y)
        {
            bool xNull = x is null, yNull = y is null;
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return !x.IsAlive;
            }
            if (xNull)
            {
                return !y.IsAlive;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y) { return Compare(x, y); }

        public static bool operator !=(Object x, Object y) { return !Compare(x, y); }

        public static implicit operator bool(Object exists) { return !Compare(exists, null); }

        // ---- Instantiate ----

        public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.instanceId = ++nextInstanceId;
                copy.destroyed = false;
                map[original] = copy;
                Serialization.CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                (copy as ScriptableObject)?.Enable();
                return copy;
            }

            GameObject clone = GameObject.CloneTree(source, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from)
                {
                    Serialization.CopyFields(from, pair.Value, map, 0);
                }
            }
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            clone.GoLive();
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            if (parent == null && !(source.transform.parentTransform is null))
            {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            if (setPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            if (clone.activeInHierarchy)
            {
                clone.PropagateActive(true);
            }
            return (Object)map[original];
        }

        // ---- Destroy ----

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
            {
                return;
            }
            UnityHost.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.MinValue));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                c.DestroyComponent();
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// Any GameObject gets the flag here, root or child. Unity applies DontDestroyOnLoad only
        /// to root GameObjects, or to components on them, and logs a warning for the rest.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.dontDestroyOnLoad = true;
            }
        }

        // ---- Find (live, active scene objects only) ----

        public static Object FindObjectOfType(Type type)
        {
            return FindAll(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindAll(typeof(T)).Cast<T>().ToArray();
        }

        static IEnumerable<Object> FindAll(Type type)
        {
            if (type == typeof(GameObject))
            {
                return UnityHost.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
            }
            return UnityHost.components.Where(c => c.IsAlive && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
        }
    }
}
