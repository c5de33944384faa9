// Stand-in for Unity's serialization rules (plain C# replacement, not Unity): which fields Unity keeps, used by Instantiate and the asset loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are Unity's markers here, not formatter use

namespace UnityEngine
{
    internal static class Serialization
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>Fields Unity serializes: public or [SerializeField], instance, not [NonSerialized], not readonly, of a serializable type.</summary>
        public static List<FieldInfo> GetSerializedFields(Type t)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(t, out List<FieldInfo> fields))
                {
                    fields = new List<FieldInfo>();
                    for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                    {
                        foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized
                                && IsSerializableFieldType(f.FieldType))
                            {
                                fields.Add(f);
                            }
                        }
                    }
                    cache[t] = fields;
                }
                return fields;
            }
        }

        /// <summary>Whether a field of this type is serialized by Unity: primitives, enums, strings, Unity structs, Objects,
        /// [Serializable] classes and structs, and one-dimensional arrays or List&lt;T&gt; of those.</summary>
        public static bool IsSerializableFieldType(Type t)
        {
            Type element = ElementType(t);
            return element != null ? IsSerializableElement(element) : IsSerializableElement(t);
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 ? t.GetElementType() : typeof(void);
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return t != typeof(IntPtr) && t != typeof(UIntPtr);
            }
            if (ElementType(t) != null || t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)
                || t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            // Any struct from the assembly that holds Object counts as serializable. Unity keeps
            // only a fixed set of its built-in structs, so a field of a built-in struct that Unity
            // skips is copied and kept here.
            return (t.IsValueType && t.Assembly == typeof(Object).Assembly) || (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return !t.IsValueType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && ElementType(t) == null;
        }

        /// <summary>Gives null serialized fields the value a scene load gives them: a new [Serializable] object, an empty array,
        /// list or string.</summary>
        internal static void InitNullFields(object target, int depth)
        {
            if (depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in GetSerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                Type t = f.FieldType;
                if (t == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (!t.IsValueType)
                {
                    object value = New(t);
                    if (IsSerializableClass(t))
                    {
                        InitNullFields(value, depth + 1);
                    }
                    f.SetValue(target, value);
                }
            }
        }

        /// <summary>Copies the serialized fields of from onto to: Objects through map (references inside a clone), [Serializable]
        /// objects, arrays and lists as new copies, values as they are.</summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in GetSerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null stays null in the copy. Unity cannot store null for a string, array, list or
            // [Serializable] class field, so its clone gets an empty or new one there.
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsArray)
            {
                var source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (ElementType(t) != null)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (!IsSerializableClass(t) && !(t.IsValueType && !t.IsPrimitive && !t.IsEnum && GetSerializedFields(t).Any(f => !f.FieldType.IsPrimitive)))
            {
                return value;
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            object result = t.IsValueType ? value : New(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
