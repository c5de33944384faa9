// Stand-in for Unity's UnityEngine.Renderer (plain C# replacement, not Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Draws nothing; keeps its materials and property block. A prefab lists its materials in "m_Materials".
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];

        [NonSerialized] private Material ownMaterial;
        [NonSerialized] private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        private Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                // A fresh array, so a clone never writes into its prefab's list.
                Material[] materials = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone();
                materials[0] = value;
                m_Materials = materials;
            }
        }

        // The first use gives this renderer its own copy of the shared material, as Unity does.
        public Material material
        {
            get
            {
                Material shared = sharedMaterial;
                if (shared != null && ReferenceEquals(shared, ownMaterial))
                {
                    return shared;
                }
                ownMaterial = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material();
                sharedMaterial = ownMaterial;
                return ownMaterial;
            }
            set
            {
                sharedMaterial = value;
            }
        }

        // Without a mesh, a unit box under the transform's position and lossy scale.
        public virtual Bounds bounds
        {
            get { return Collider.WorldBox(transform, Vector3.zero, Vector3.one); }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            this.properties.Clear();
            foreach (KeyValuePair<string, object> pair in properties.values)
            {
                this.properties[pair.Key] = pair.Value;
            }
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.values.Clear();
            foreach (KeyValuePair<string, object> pair in properties)
            {
                dest.values[pair.Key] = pair.Value;
            }
        }
    }
}
