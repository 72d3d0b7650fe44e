/*
 * Runs an action once after a delay through Device.StartTimer and can be cancelled before it
 * fires. Stop swaps in a fresh CancellationTokenSource and cancels the old one, so only ticks that
 * are already pending are skipped.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace Save_n_carry.Models.Helper
{
    public class myDeviceTimer
    {
        readonly TimeSpan timespan;
        readonly Action callback;

        CancellationTokenSource cancellation;

        public myDeviceTimer(TimeSpan timespan, Action callback)
        {
            this.timespan = timespan;
            this.callback = callback;
            this.cancellation = new CancellationTokenSource();
        }


        public void Start()
        {
            // The tick checks this captured source, not the field, so a Stop cancels earlier ticks
            // without affecting later Starts.
            CancellationTokenSource cts = this.cancellation; // safe copy
            Device.StartTimer(this.timespan, () =>
            {
                if (cts.IsCancellationRequested)
                    return false;

                this.callback.Invoke();
                return false; // or true for periodic behavior
            });
        }

        public void Stop()
        {
            Interlocked.Exchange(ref this.cancellation, new CancellationTokenSource()).Cancel();
        }

        public void Dispose()
        {
        }
    }
}
