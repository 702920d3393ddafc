// Stand-in for UnityEngine.Renderer (Unity engine API): the sorting and material values a renderer
// holds; nothing is drawn. Reading materials gives this renderer its own copies, as Unity does.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] bool m_Instanced;

        public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Instanced = true;
                    sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m));
                }
                return (Material[])sharedMaterials.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }
        public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }
    }
}
