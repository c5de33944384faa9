// Stand-in for Unity's UnityEngine.MaterialPropertyBlock (plain C# replacement, not Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    // Per-renderer values that override the material's, kept by property name.
    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }

        public float GetFloat(string name)
        {
            object value;
            return values.TryGetValue(name, out value) && value is float f ? f : 0f;
        }
    }
}
