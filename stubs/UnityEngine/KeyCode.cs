// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        R = 114
    }
}
