// Stand-in for UnityEngine.ParticleSystemRenderer (Unity engine API): a renderer with nothing more
// than its sorting and materials.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
