// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine.UI
{
    // No renderer: the text that a person would see is printed.
    public class Text : MonoBehaviour
    {
        private string _text = "";

        public string text
        {
            get => _text;
            set
            {
                _text = value;
                Debug.Log($"Text {gameObject.name}: {value}");
            }
        }
    }
}
