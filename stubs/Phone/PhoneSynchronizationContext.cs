// Stand-in for the phone: the UI thread's SynchronizationContext, posting to the UI queue.
using System.Threading;

namespace Phone
{
    public sealed class PhoneSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => UiQueue.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == UiQueue.Thread)
            {
                d(state);
                return;
            }

            using var done = new ManualResetEventSlim();
            UiQueue.Post(() =>
            {
                try
                {
                    d(state);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
