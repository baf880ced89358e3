// Stand-in for the engine (Unity): a plain replacement written from the game's calls; see README.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => EngineHost.Components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy);
    }
}
