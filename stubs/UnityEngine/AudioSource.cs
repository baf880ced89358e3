// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    // No sound device: what a person would hear is printed.
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume
        {
            get => _volume;
            set
            {
                if (_volume == value)
                    return;
                _volume = value;
                Debug.Log($"AudioSource {gameObject.name}: volume {value:0.##}");
            }
        }

        public void Play()
        {
            Debug.Log($"AudioSource {gameObject.name}: plays {clip?.name}{(loop ? ", looping" : "")} at volume {_volume:0.##}");
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log($"AudioSource {gameObject.name}: plays {oneShot?.name} once at volume {_volume:0.##}");
        }
    }
}
