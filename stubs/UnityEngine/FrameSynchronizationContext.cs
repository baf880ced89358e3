// Stand-in for the engine (Unity), not the engine itself; see README.
// As in the engine, an awaited continuation is posted to the frame loop's thread and runs at the next frame.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class FrameSynchronizationContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback, object)> _posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback callback, object state)
        {
            _posted.Enqueue((callback, state));
        }

        internal void RunPosted()
        {
            for (int count = _posted.Count; count > 0 && _posted.TryDequeue(out var posted); count--)
            {
                try
                {
                    posted.Item1(posted.Item2);
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception);
                }
            }
        }
    }
}
