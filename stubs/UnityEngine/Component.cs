// Stand-in for the engine (Unity), not the engine itself; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(gameObject, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject current, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !current.activeInHierarchy)
                return;

            found.AddRange(current.Components.OfType<T>());
            foreach (Transform child in current.transform.Children)
                Collect(child.gameObject, includeInactive, found);
        }

        internal virtual void Activate()
        {
        }

        internal virtual void Deactivate()
        {
        }

        internal void CopyFieldsTo(Component copy)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(copy, field.GetValue(this));
        }
    }
}
