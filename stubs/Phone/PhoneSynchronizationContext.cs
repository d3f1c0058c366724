// Stand-in for the phone: the UI thread's SynchronizationContext, posting to the UI queue.
using System.Threading;

namespace Phone
{
    public sealed class PhoneSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => UiQueue.Post(() => d(state));

        public override SynchronizationContext CreateCopy() => this;
    }
}
