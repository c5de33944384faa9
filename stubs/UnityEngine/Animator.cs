// Stand-in for Unity's UnityEngine.Animator (plain C# replacement, not Unity; animates nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters the code sets.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return m_Bools.TryGetValue(name, out value) && value;
        }
    }
}
