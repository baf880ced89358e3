// Stand-in for the engine (Unity): a plain replacement written from the game's calls; see README.
namespace UnityEngine
{
    public class Texture2D : Object
    {
    }
}
