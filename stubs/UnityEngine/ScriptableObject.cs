// Stand-in for Unity's UnityEngine.ScriptableObject (plain C# replacement, not Unity): data assets and CreateInstance.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.InitNullFields(so, 0);
            so.Enable();
            return so;
        }

        // Awake then OnEnable, as Unity calls them when an instance is created or loaded.
        internal void Enable()
        {
            Send("Awake");
            Send("OnEnable");
        }

        void Send(string message)
        {
            for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(this, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }
    }
}
