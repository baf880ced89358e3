// Stand-in for the engine (Unity), not the engine itself; see README.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Unity logs nothing when instantiating. Tests look for this entry in the log.
            Debug.Log("Instantiated " + clone.name);
            if (clone.activeSelf)
                clone.SetHierarchyActive(true);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            EngineHost.DestroyAtFrameEnd(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineHost.DestroyNow(obj);
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
        {
            return EngineHost.Components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        private static bool IsNull(Object obj) => (object)obj == null || obj._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();
    }
}
