// Stand-in for the Unity engine: Input. A key pressed through EnginePlayer.PressKey (console
// "key NAME") counts as released during the next frame.
namespace UnityEngine
{
    public enum KeyCode { None = 0, A = 97 }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return EnginePlayer.keysUp.Contains(key); }
    }
}
