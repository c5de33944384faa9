// Stand-in for Unity Standard Assets' CrossPlatformInputManager (plain C# replacement, not Unity's): virtual axes that on-screen controls set and scripts read.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (axes.ContainsKey(axis.name))
                Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
            else
                axes.Add(axis.name, axis);
        }

        // The registered axis of that name, or null.
        public static VirtualAxis VirtualAxisReference(string name)
        {
            VirtualAxis axis;
            return axes.TryGetValue(name, out axis) ? axis : null;
        }

        // A phone has no input manager axes: an axis that no control registered reads 0.
        public static float GetAxis(string name)
        {
            VirtualAxis axis = VirtualAxisReference(name);
            return axis != null ? axis.GetValue : 0f;
        }

        public class VirtualAxis
        {
            float value;

            public string name { get; private set; }

            public float GetValue
            {
                get { return value; }
            }

            internal VirtualAxis()
            {
            }

            public VirtualAxis(string name)
            {
                this.name = name;
            }

            public void Update(float value)
            {
                this.value = value;
            }

            // Unregisters this axis; GetAxis then reads 0.
            public void Remove()
            {
                if (VirtualAxisReference(name) == this)
                    axes.Remove(name);
            }
        }
    }
}
