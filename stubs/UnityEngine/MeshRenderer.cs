// Stand-in for UnityEngine.MeshRenderer (Unity engine API): a renderer with nothing more than its
// sorting and materials.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
