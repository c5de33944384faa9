// Stand-in for Unity's UnityEngine.GameObject and SendMessageOptions (plain C# replacement, not Unity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool isAsset;     // prefab / asset: not in the scene, no lifecycle
        internal bool live;        // registered in the scene
        internal bool dontDestroyOnLoad;

        /// <summary>
        /// Any int is kept as the layer in this stub, unlike Unity, which accepts only layers 0 to
        /// 31 and reports an error for any other value.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is kept as the tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            GoLive();
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Attach(new Transform());
        }

        /// <summary>A GameObject that is an asset: not in the scene, no lifecycle, not found by Find*.</summary>
        internal static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parentTransform;
                return active && !destroyed && (p is null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                PropagateActive(!was);
            }
        }

        // Awake/OnEnable (or OnDisable) down the hierarchy whose activity changed.
        internal void PropagateActive(bool on)
        {
            if (!live || destroyed)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (on)
                {
                    c.Activate();
                }
                else
                {
                    c.Deactivate(true);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.PropagateActive(on);
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (live)
            {
                UnityHost.components.Add(c);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (destroyed)
            {
                return null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return componentType.IsInstanceOfType(transform) ? null : ReplaceTransform(componentType);
            }
            // A second instance of a type marked DisallowMultipleComponent is added like any other
            // in this stub, while Unity refuses to add it.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Serialization.InitNullFields(c, 0);
            Attach(c);
            if (activeInHierarchy)
            {
                c.Activate();
            }
            return c;
        }

        // A RectTransform added to an object takes the place of its Transform.
        Transform ReplaceTransform(Type type)
        {
            Transform old = transform;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            Serialization.InitNullFields(t, 0);
            t.go = this;
            t.CopyPose(old);
            Transform p = old.parentTransform;
            if (!(p is null))
            {
                p.children[p.children.IndexOf(old)] = t;
            }
            t.parentTransform = p;
            t.children.AddRange(old.children);
            foreach (Transform child in t.children)
            {
                child.parentTransform = t;
            }
            old.children.Clear();
            old.destroyed = true;
            components[0] = t;
            if (live)
            {
                UnityHost.components.Add(t);
            }
            return t;
        }

        public T GetComponent<T>()
        {
            return GetComponent(typeof(T)) is T t ? t : default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return Ancestors().SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        // Self and children depth first; inactive ones only when asked.
        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !(isAsset ? active : activeInHierarchy))
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject g in child.gameObject.Descendants(includeInactive))
                {
                    yield return g;
                }
            }
        }

        IEnumerable<GameObject> Ancestors()
        {
            for (Transform t = transform; !(t is null); t = t.parentTransform)
            {
                if (t.gameObject.isAsset ? t.gameObject.active : t.gameObject.activeInHierarchy)
                {
                    yield return t.gameObject;
                }
            }
        }

        // ---- messages ----

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendTo(new[] { this }, methodName, value, options);
        }

        void SendTo(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in targets.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.IsAlive)
                    {
                        received |= Messages.Send(c, methodName, value);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject g in UnityHost.objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy || g.name != path[path.Length - 1])
                {
                    continue;
                }
                Transform t = g.transform;
                int i = path.Length - 1;
                while (i > 0 && !(t.parentTransform is null) && t.parentTransform.name == path[i - 1])
                {
                    t = t.parentTransform;
                    i--;
                }
                if (i == 0 && (!name.StartsWith("/") || t.parentTransform is null))
                {
                    return g;
                }
            }
            return null;
        }

        // ---- life and death ----

        // Registers this object (and its children) in the scene, as a live object.
        internal void GoLive()
        {
            isAsset = false;
            if (!live)
            {
                live = true;
                UnityHost.objects.Add(this);
                UnityHost.components.AddRange(components);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.GoLive();
            }
        }

        // A copy of source and its children, components with fresh instances; fields are copied by the caller.
        internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, true) { active = source.active, layer = source.layer, tag = source.tag };
            map[source] = go;
            if (source.transform.GetType() != typeof(Transform))
            {
                go.ReplaceTransform(source.transform.GetType());
            }
            go.transform.CopyPose(source.transform);
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabledState = b.enabledState;
                }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.gameObject.destroyed)
                {
                    continue;
                }
                Transform t = CloneTree(child.gameObject, map).transform;
                t.parentTransform = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        internal void DestroyTree()
        {
            GameObject[] all = Descendants(true).ToArray();
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    c.Deactivate(true);
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.awoken && !c.destroyed)
                    {
                        Messages.Send(c, "OnDestroy", null);
                    }
                }
            }
            Transform p = transform.parentTransform;
            if (!(p is null))
            {
                p.children.Remove(transform);
            }
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
        }
    }
}
