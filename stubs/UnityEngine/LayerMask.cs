// Stand-in for UnityEngine.LayerMask (Unity engine API): layer names come from
// src/ProjectSettings.json.
namespace UnityEngine
{
    /// <summary>
    /// Layer bit mask; names index Engine.s_Layers, unknown ones give -1.
    /// </summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name) => System.Array.IndexOf(Engine.s_Layers, name);
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
