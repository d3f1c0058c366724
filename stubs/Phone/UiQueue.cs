// Stand-in for the phone: the UI thread's queue of work and timers.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Phone
{
    public static class UiQueue
    {
        private static readonly object _gate = new object();
        private static readonly Queue<Action> _work = new Queue<Action>();

        public static Thread Thread { get; set; }

        public static long LastActivity { get; private set; }

        public static long Now => Environment.TickCount64;

        public static void Post(Action action)
        {
            lock (_gate)
            {
                _work.Enqueue(action);
            }

            Touch();
        }

        public static void Touch()
        {
            lock (_gate)
            {
                LastActivity = Now;
                Monitor.PulseAll(_gate);
            }
        }

        public static bool RunOne()
        {
            Action action;
            lock (_gate)
            {
                if (!_work.TryDequeue(out action))
                {
                    return false;
                }

                LastActivity = Now;
            }

            // Exceptions are printed and swallowed; on a phone they would end the app.
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine("[crash] " + e);
            }

            return true;
        }

        public static void Wait(int milliseconds)
        {
            lock (_gate)
            {
                if (_work.Count == 0)
                {
                    Monitor.Wait(_gate, milliseconds);
                }
            }
        }
    }
}
