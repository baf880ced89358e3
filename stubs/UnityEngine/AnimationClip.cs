// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }
}
