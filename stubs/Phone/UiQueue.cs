// Stand-in for the phone: the UI thread's queue of work and timers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Phone
{
    public static class UiQueue
    {
        private static readonly object _gate = new object();
        private static readonly Queue<Action> _work = new Queue<Action>();
        private static readonly List<(long Due, TimeSpan Interval, Func<bool> Callback)> _timers = new List<(long, TimeSpan, Func<bool>)>();

        public static Thread Thread { get; set; }

        public static long LastActivity { get; private set; }

        public static long Now => Environment.TickCount64;

        public static void Post(Action action)
        {
            lock (_gate)
            {
                _work.Enqueue(action);
                Touch();
            }
        }

        public static void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (_gate)
            {
                _timers.Add((Now + (long)interval.TotalMilliseconds, interval, callback));
                Touch();
            }
        }

        public static void Touch()
        {
            lock (_gate)
            {
                LastActivity = Now;
                Monitor.PulseAll(_gate);
            }
        }

        public static bool TimerDueWithin(long milliseconds)
        {
            lock (_gate)
            {
                return _timers.Any(t => t.Due <= Now + milliseconds);
            }
        }

        public static bool RunOne()
        {
            Action action = null;
            lock (_gate)
            {
                if (_work.Count > 0)
                {
                    action = _work.Dequeue();
                }
                else
                {
                    var index = _timers.FindIndex(t => t.Due <= Now);
                    if (index >= 0)
                    {
                        var timer = _timers[index];
                        _timers.RemoveAt(index);
                        action = () =>
                        {
                            if (timer.Callback())
                            {
                                AddTimer(timer.Interval, timer.Callback);
                            }
                        };
                    }
                }

                if (action != null)
                {
                    LastActivity = Now;
                }
            }

            if (action == null)
            {
                return false;
            }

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
                    var next = _timers.Count == 0 ? long.MaxValue : _timers.Min(t => t.Due) - Now;
                    Monitor.Wait(_gate, (int)Math.Max(1, Math.Min(milliseconds, next)));
                }
            }
        }
    }
}
