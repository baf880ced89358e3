// Stand-in for the engine (Unity), not the engine itself; see README.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action _listeners;

        public void AddListener(Action call) => _listeners += call;

        public void Invoke() => _listeners?.Invoke();
    }
}
