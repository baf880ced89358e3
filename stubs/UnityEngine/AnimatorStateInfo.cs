// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int shortNameHash, float length, float speed)
        {
            this.shortNameHash = shortNameHash;
            this.length = length;
            this.speed = speed;
        }

        public int shortNameHash { get; }
        public float length { get; }
        public float speed { get; }
    }
}
