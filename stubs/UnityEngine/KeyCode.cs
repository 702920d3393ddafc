// Stand-in for UnityEngine.KeyCode (Unity engine API): the keys the game reads, and the mouse
// buttons the stand-in's Input keeps as keys.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        Mouse0 = 323, Mouse1, Mouse2,
    }
}
