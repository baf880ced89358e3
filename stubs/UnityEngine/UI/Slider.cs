// Stand-in for the engine (Unity), not the engine itself; see README.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float _value;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float value
        {
            get => _value;
            set
            {
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
