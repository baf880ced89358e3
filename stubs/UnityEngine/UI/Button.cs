// Stand-in for the engine (Unity): a plain replacement written from the game's calls; see README.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}
