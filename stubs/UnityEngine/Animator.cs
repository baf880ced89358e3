// Stand-in for the engine (Unity), not the engine itself; see README.
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string _state = "";

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName)
        {
            Play(stateName, 0, 0f);
        }

        // No renderer: the state that a person would see starting is printed.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName;
            Debug.Log($"Animator {gameObject.name}: {stateName}");
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == _state);
            return new AnimatorStateInfo(StringToHash(_state), clip?.length ?? 0f, 1f);
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = 17;
                foreach (char c in name)
                    hash = hash * 31 + c;
                return hash;
            }
        }
    }
}
