// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine API): a loaded scene, by name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }
}
