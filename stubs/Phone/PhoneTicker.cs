// Stand-in for the phone: the animation ticker; a phone without a display finishes each animation at its next tick.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public sealed class PhoneTicker : Ticker
    {
        private int _run;

        protected override void EnableTimer()
        {
            var run = ++_run;
            Device.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (run == _run)
                {
                    SendFinish();
                }

                return run == _run;
            });
        }

        protected override void DisableTimer() => _run++;
    }
}
