// Stand-in for UnityEngine.SpriteRenderer (Unity engine API): holds the sprite and its tint; the
// world read-out shows the sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
