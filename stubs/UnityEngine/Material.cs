// Stand-in for Unity's UnityEngine.Material (plain C# replacement, not Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    // Keeps the values set on it by property name; nothing is drawn. Every material has "_Color" (white)
    // and "_MainTex", like Unity's default shader.
    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal Material()
        {
            values["_Color"] = Color.white;
            values["_MainTex"] = null;
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, object> pair in source.values)
            {
                values[pair.Key] = pair.Value;
            }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_ST.offset", Vector2.zero); }
            set { values["_MainTex_ST.offset"] = value; }
        }

        /// <summary>
        /// This is true for any name that has been set on this material, while in Unity the
        /// shader's property list decides it, and setting a value does not add a property.
        /// </summary>
        public bool HasProperty(string name)
        {
            return values.ContainsKey(name);
        }

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public float GetFloat(string name)
        {
            return Get(name, 0f);
        }

        public void SetColor(string name, Color value)
        {
            values[name] = value;
        }

        public Color GetColor(string name)
        {
            return Get(name, new Color(0f, 0f, 0f, 0f));
        }

        private T Get<T>(string name, T fallback)
        {
            object value;
            return values.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }
    }
}
