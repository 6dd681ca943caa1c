// Stand-in for the phone's main (UI) thread: one thread with a message queue (Android's main
// Looper) and a SynchronizationContext that posts to it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace StandIn
{
    public static class MainThread
    {
        static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        static Thread _thread;
        static int _busy;
        static DateTime _lastWork = DateTime.UtcNow;

        public static bool IsMainThread => Thread.CurrentThread == _thread;

        /// <summary>Starts the main thread once; later calls do nothing.</summary>
        public static void Start()
        {
            lock (Queue)
            {
                if (_thread != null) return;
                _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                _thread.Start();
            }
        }

        public static void Post(Action action)
        {
            Start();
            Queue.Add(action);
        }

        /// <summary>Runs the action on the main thread and waits for it.</summary>
        public static void Invoke(Action action)
        {
            if (IsMainThread) { action(); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) throw error;
        }

        /// <summary>True once the queue has been empty and nothing has run for the given time.</summary>
        public static bool IsIdleFor(TimeSpan time) => Queue.Count == 0 && _busy == 0 && DateTime.UtcNow - _lastWork >= time;

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            foreach (var action in Queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref _busy, 1);
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("main thread: " + e); }
                finally { _lastWork = DateTime.UtcNow; Interlocked.Exchange(ref _busy, 0); }
            }
        }

        class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
