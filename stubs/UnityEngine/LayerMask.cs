// Stand-in for Unity's UnityEngine.LayerMask (plain C# replacement, not Unity).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Layer names come from ProjectSettings/Layers.txt next to the binaries, one "index name" a line.
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        private static Dictionary<int, string> names;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            foreach (KeyValuePair<int, string> pair in Names)
            {
                if (pair.Value == layerName)
                {
                    return pair.Key;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }

        internal static void ResetNames()
        {
            names = null;
        }

        private static Dictionary<int, string> Names
        {
            get
            {
                if (names == null)
                {
                    names = new Dictionary<int, string>
                    {
                        { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" },
                    };
                    // Unity takes layer names from the project's TagManager settings. This stub
                    // starts from Unity's built-in names, and a line in this file with the same
                    // index replaces the built-in name. The list is read once and cached; later
                    // changes to the file take effect only after ResetNames.
                    string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt");
                    if (File.Exists(path))
                    {
                        foreach (string raw in File.ReadAllLines(path))
                        {
                            string line = raw.Trim();
                            int space = line.IndexOf(' ');
                            int index;
                            // A line that does not start with an index from 0 to 31 followed by a
                            // space is skipped without any error.
                            if (space > 0 && int.TryParse(line.Substring(0, space), out index) && index >= 0 && index < 32)
                            {
                                names[index] = line.Substring(space + 1).Trim();
                            }
                        }
                    }
                }
                return names;
            }
        }
    }
}
