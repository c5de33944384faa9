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
        /// <summary>
        /// The constant travels as a string through Convert, so a method taking a
        /// UnityEngine.Object cannot get one; Unity stores object arguments by reference and has
        /// separate int, float, bool and string modes.
        /// </summary>
        public string argument;

        /// <summary>
        /// With an argument, the one-parameter method gets it converted; without one (null or empty, as a serialized
        /// string stays), a parameterless method runs, else one that takes the event's own arguments.
        /// </summary>
        internal void Invoke(object[] eventArgs)
        {
            if (target == null || string.IsNullOrEmpty(methodName))
            {
                return;
            }
            bool constant = !string.IsNullOrEmpty(argument);
            MethodInfo method = Find(m => constant ? m.GetParameters().Length == 1 : m.GetParameters().Length == 0)
                ?? (constant ? null : Find(m => Accepts(m.GetParameters(), eventArgs)));
            if (method == null)
            {
                Debug.LogError("UnityEvent: no method " + methodName + " on " + target.GetType().Name);
                return;
            }
            if (constant)
            {
                method.Invoke(target, new[] { Convert(argument, method.GetParameters()[0].ParameterType) });
            }
            else
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : eventArgs);
            }
        }

        MethodInfo Find(Func<MethodInfo, bool> match)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && match(method))
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        static bool Accepts(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length || args.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] != null && !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                {
                    return false;
                }
            }
            return true;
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
            runtimeCalls.RemoveAll(c => c.Equals(call));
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
        /// <summary>
        /// Unlike Unity's UnityEvent&lt;T0&gt;, this class has no RemoveListener, so these
        /// listeners can only be cleared together through RemoveAllListeners.
        /// </summary>
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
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
