// Stand-in for the engine (Unity): a plain replacement written from the game's calls; see README.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        R = 114
    }
}
