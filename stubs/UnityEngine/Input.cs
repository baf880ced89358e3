// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public static class Input
    {
        // True in the frame after the host pressed the key, and in that frame only.
        public static bool GetKeyDown(KeyCode key) => EngineHost.IsKeyDown(key);
    }
}
