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
        [SerializeField] Material[] m_Materials = new Material[0];
        [NonSerialized] bool m_Instanced;

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Instanced = true;
                    m_Materials = Array.ConvertAll(m_Materials, m => m == null ? null : new Material(m));
                }
                return (Material[])m_Materials.Clone();
            }
        }
    }
}
