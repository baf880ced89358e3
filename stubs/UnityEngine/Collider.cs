// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public abstract Bounds bounds { get; }
    }
}
