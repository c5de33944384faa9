// Stand-in for Unity's UnityEngine.Component (plain C# replacement, not Unity), with the message dispatch that runs the lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Component also has SendMessage, BroadcastMessage, TryGetComponent and the
    /// non-generic GetComponent(Type); this stub has none of them.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;        // Awake has run
        internal bool enabledNotified; // OnEnable has run and OnDisable has not
        internal bool started;       // Start has run

        /// <summary>
        /// This returns the stored GameObject even after DestroyComponent, because go is never
        /// cleared, unlike Unity, where gameObject or transform on a destroyed component throws
        /// MissingReferenceException.
        /// </summary>
        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        internal override string GetName() { return go is null ? base.GetName() : go.name; }

        internal override void SetName(string value)
        {
            if (go is null)
            {
                base.SetName(value);
            }
            else
            {
                go.name = value;
            }
        }

        internal override bool IsAlive { get { return !destroyed && !(go is null) && !go.destroyed; } }

        internal virtual bool EnabledSelf { get { return true; } }

        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        // Awake (once) and OnEnable when the object is live and active in the hierarchy.
        internal void Activate()
        {
            if (!IsAlive || !go.live || UnityHost.loading > 0 || !go.activeInHierarchy)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake", null);
            }
            if (!enabledNotified && EnabledSelf && IsAlive && go.activeInHierarchy)
            {
                enabledNotified = true;
                Messages.Send(this, "OnEnable", null);
            }
        }

        // OnDisable; a deactivated or destroyed object also loses its coroutines.
        internal void Deactivate(bool objectGoesInactive)
        {
            if (objectGoesInactive && this is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb);
            }
            if (enabledNotified)
            {
                enabledNotified = false;
                Messages.Send(this, "OnDisable", null);
            }
        }

        internal void DestroyComponent()
        {
            if (destroyed)
            {
                return;
            }
            Deactivate(true);
            if (awoken)
            {
                Messages.Send(this, "OnDestroy", null);
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    // Finds Unity messages (Awake, Update, OnTriggerEnter...) by name on a type and its bases, private included; one lookup per type.
    internal static class Messages
    {
        internal sealed class Receiver
        {
            internal MethodInfo method;
            internal Type parameter;   // null for a method without parameters
        }

        static readonly Dictionary<(Type, string, bool), Receiver> cache = new Dictionary<(Type, string, bool), Receiver>();

        internal static Receiver Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (!cache.TryGetValue(key, out Receiver found))
            {
                for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                {
                    MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToArray();
                    MethodInfo method = all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
                    if (method != null)
                    {
                        found = new Receiver { method = method, parameter = method.GetParameters().FirstOrDefault()?.ParameterType };
                    }
                }
                cache[key] = found;
            }
            return found;
        }

        // Calls the message if the component has it; an exception is logged and the frame goes on.
        internal static bool Send(Component c, string name, object arg)
        {
            Receiver r = Find(c.GetType(), name, arg != null);
            if (r == null)
            {
                return false;
            }
            Call(c, r, arg);
            return true;
        }

        internal static object Call(Component c, Receiver r, object arg)
        {
            object[] args = null;
            if (r.parameter != null)
            {
                args = new[] { arg ?? (r.parameter.IsValueType ? Activator.CreateInstance(r.parameter) : null) };
            }
            try
            {
                object result = r.method.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                {
                    return mb.StartCoroutine(routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
