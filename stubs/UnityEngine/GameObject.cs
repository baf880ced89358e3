// Stand-in for the engine (Unity), not the engine itself; see README.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
        }

        public Transform transform { get; }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31. Raycast's 1 &lt;&lt;
        /// layer uses only the low five bits.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy =>
            _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;

            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive == activeInHierarchy || EngineHost.Loading)
                return;

            SetHierarchyActive(value);
        }

        public T AddComponent<T>() where T : Component
        {
            Component component = AddComponent(typeof(T));
            if (activeInHierarchy && !EngineHost.Loading)
                component.Activate();
            return (T)component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            EngineHost.Components.Add(component);
            return component;
        }

        // Awake and OnEnable, or OnDisable, for its components and its active children's.
        internal void SetHierarchyActive(bool active)
        {
            foreach (Component component in Components.ToArray())
            {
                if (active)
                    component.Activate();
                else
                    component.Deactivate();
            }

            foreach (Transform child in transform.Children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.SetHierarchyActive(active);
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { layer = layer, _activeSelf = _activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.CopyLocal(transform);
            foreach (Component component in Components)
                if (!(component is Transform))
                    component.CopyFieldsTo(clone.AddComponent(component.GetType()));
            foreach (Transform child in transform.Children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }
    }
}
