// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction; plain C# replacement, not Unity).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call set up in the editor (here: in an asset): a method by name on a target, with an optional constant argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;

        internal void Invoke(object[] eventArgs)
        {
            if (target == null || string.IsNullOrEmpty(methodName))
            {
                return;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 0 && argument == null)
                    {
                        method.Invoke(target, null);
                        return;
                    }
                    if (parameters.Length == 1 && argument != null)
                    {
                        method.Invoke(target, new[] { Convert(argument, parameters[0].ParameterType) });
                        return;
                    }
                    if (parameters.Length == eventArgs.Length && parameters.Length > 0 && argument == null
                        && (eventArgs[0] == null || parameters[0].ParameterType.IsInstanceOfType(eventArgs[0])))
                    {
                        method.Invoke(target, eventArgs);
                        return;
                    }
                }
            }
            Debug.LogError("UnityEvent: no method " + methodName + " on " + target.GetType().Name);
        }

        static object Convert(string value, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<Delegate> m_RuntimeCalls = new List<Delegate>();

        internal List<Delegate> runtimeCalls
        {
            get { return m_RuntimeCalls ?? (m_RuntimeCalls = new List<Delegate>()); }
        }

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls == null ? 0 : m_PersistentCalls.Count;
        }

        public void RemoveAllListeners()
        {
            runtimeCalls.Clear();
        }

        protected void AddCall(Delegate call)
        {
            if (call != null)
            {
                runtimeCalls.Add(call);
            }
        }

        protected void RemoveCall(Delegate call)
        {
            runtimeCalls.Remove(call);
        }

        /// <summary>Runs the persistent calls and returns a copy of the runtime listeners to run next, as Unity orders them.</summary>
        protected Delegate[] InvokePersistent(object[] args)
        {
            if (m_PersistentCalls != null)
            {
                foreach (PersistentCall call in m_PersistentCalls.ToArray())
                {
                    try
                    {
                        call.Invoke(args);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            return runtimeCalls.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in InvokePersistent(new object[0]))
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in InvokePersistent(new object[] { arg0 }))
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
