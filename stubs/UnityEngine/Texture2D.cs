// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public class Texture2D : Object
    {
    }
}
