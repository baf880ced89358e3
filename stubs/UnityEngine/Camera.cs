// Stand-in for the engine (Unity), not the engine itself; see README.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => EngineHost.Components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy);
    }
}
