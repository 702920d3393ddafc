// Stand-in for UnityEngine.Screen (Unity engine API): a fixed size set when the Engine starts.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1334;
        public static int height { get; internal set; } = 750;
        public static float dpi => 326;
    }
}
