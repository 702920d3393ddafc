// Stand-in for UnityEngine.Material (Unity engine API): a blank material asset with a name and a
// colour; new Material(other) copies one.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        internal Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }
}
