// Stand-in for UnityEngine.SpriteRenderer (Unity engine API): holds the sprite, tint and flips;
// the world read-out shows its sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }
}
