// Stand-in for the engine (Unity): a plain replacement written from the game's calls; see README.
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
