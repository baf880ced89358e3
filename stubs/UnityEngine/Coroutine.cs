// Stand-in for the engine (Unity), not the engine itself; see README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private float _resumeTime;
        private int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routines.Push(routine);
        }

        internal bool Done { get; private set; }

        internal void Stop()
        {
            Done = true;
        }

        internal void Resume()
        {
            if (_owner._destroyed || !_owner.gameObject.activeInHierarchy)
                Done = true;
            if (Done || _frame == EngineHost.Frame || Time.time < _resumeTime)
                return;

            Step();
        }

        // Runs to the next yield: a nested IEnumerator runs at once, and the outer one goes on when it ends.
        internal void Step()
        {
            _frame = EngineHost.Frame;
            while (!Done && _routines.Count > 0)
            {
                IEnumerator routine = _routines.Peek();
                bool moved;
                try
                {
                    moved = routine.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception);
                    Done = true;
                    return;
                }

                if (!moved)
                {
                    _routines.Pop();
                    continue;
                }

                if (routine.Current is IEnumerator nested)
                {
                    _routines.Push(nested);
                    continue;
                }

                _resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.Seconds : 0f;
                return;
            }

            Done = true;
        }
    }
}
