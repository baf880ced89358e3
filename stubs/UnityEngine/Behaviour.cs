// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken;
        internal bool _started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;

                _enabled = value;
                if (_awoken && gameObject.activeInHierarchy)
                    EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                EngineHost.Send(this, "Awake");
            }

            if (_enabled)
                EngineHost.Send(this, "OnEnable");
        }

        internal override void Deactivate()
        {
            if (_awoken && _enabled)
                EngineHost.Send(this, "OnDisable");
        }
    }
}
