/*
 * Counts down a TimeSpan on the Xamarin.Forms device timer by polling every 10 ms. When the
 * accumulated count reaches the span, it invokes the optional callback and raises three elapsed
 * events: one plain, one carrying RemoteData and one carrying ObjectEventData. Start schedules the
 * polling loop. Stop swaps in a fresh CancellationTokenSource and cancels the old one, so the
 * running loop ends on its next tick. Restart either zeroes the count of a running countdown or
 * stops and starts again. The counter is one field shared by every loop started on the instance.
 */
using System;
using System.Threading;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BluetoothLE.RemoteGroup;
using Xamarin.Forms;

/// <summary>
/// This timer can be called with a parameter to it or just one parameter the TimeSpan, whit both it would calling a callback at the end.
/// If without callback it isnt doing anything just elapsing the event.
/// </summary>
namespace Save_n_carry.Models.Helper
{
    public class CancelableTimer
    {
        public event EventHandler TimerElapsedEvent;
        public event EventHandler<CustomEventClass.CancelableTimer_RemoteEventArgs> TimerElapsedEvent_RemoteArgs;
        public event EventHandler<CustomEventClass.CancelableTimer_ObjectEventArgs> TimerElapsedEvent_ObjectArgs;
        private TimeSpan timeSpan;
        private readonly Action callback;
        /// <summary>
        /// Target count in milliseconds; the timespan setter keeps it in step, and Start refreshes
        /// it.
        /// </summary>
        private double Milliseconds;
        private CancellationTokenSource cancellation;
        public TimeSpan timespan
        {
            set { timeSpan = value; Milliseconds = timeSpan.TotalMilliseconds; }
            get { return timeSpan; }
        }
        public BTRemoteDeviceClass RemoteData { set; get; }
        public object ObjectEventData { set; get; }
        /// <summary>
        /// Elapsed milliseconds, counted in 10 ms steps. Start does not reset it; Stop, Restart and
        /// each elapse set it back to 0.
        /// </summary>
        private double iterator { get; set; }
        public bool IsTimerStarted { get; set; }
        public bool IsTimerElapsed { private set; get; }
        public bool IsTimerAlreadyStarted { private set; get; }

        public CancelableTimer()
        {
            cancellation = new CancellationTokenSource();
        }
        public CancelableTimer(TimeSpan timeSpan, Action callback) : this()
        {
            this.timespan = timeSpan;
            this.callback = callback;
        }
        public CancelableTimer(TimeSpan timeSpan, BTRemoteDeviceClass RemoteData) : this()
        {
            this.timespan = timeSpan;
            this.RemoteData = RemoteData;
        }
        public CancelableTimer(TimeSpan timeSpan, object ObjectArgs) : this()
        {
            this.timespan = timeSpan;
            this.ObjectEventData = ObjectArgs;
        }
        /// <summary>
        /// Does not chain to the parameterless constructor, so it creates the token source itself.
        /// </summary>
        public CancelableTimer(TimeSpan timeSpan)
        {
            this.timespan = timeSpan;
            cancellation = new CancellationTokenSource();
        }


        public void Start(bool isPeriodic = false)
        {
            IsTimerAlreadyStarted = true;
            IsTimerElapsed = false;

            Milliseconds = timespan.TotalMilliseconds;
            // Captures the source current at Start, so a later Stop cancels exactly this loop
            // while any loop started after that Stop watches the new, uncancelled source.
            var cts = cancellation;
            // Returning true from the tick keeps the device timer running; returning false ends
            // it.
            Device.StartTimer(TimeSpan.FromMilliseconds(10), () =>
            {
                bool result = true;

                if (cts.IsCancellationRequested)
                {
                    IsTimerElapsed = true;
                    return false;
                }
                else
                {
                    // Example: a 1 s span gives Milliseconds 1000, and the counter climbs 0, 10, …
                    // 1000 over 100 ticks. The 101st tick finds 1000 not below 1000 and fires, so
                    // firing comes roughly 1010 ms after Start, plus any platform timer drift.
                    if (iterator < Milliseconds)
                        iterator = iterator + 10;
                    else
                    {
                        callback?.Invoke();
                        iterator = 0;
                        // All three events are raised with a null sender; only the matching args
                        // identify the source.
                        TimerElapsedEvent?.Invoke(null, EventArgs.Empty);
                        TimerElapsedEvent_RemoteArgs?.Invoke(null, new CustomEventClass.CancelableTimer_RemoteEventArgs(RemoteData));
                        TimerElapsedEvent_ObjectArgs?.Invoke(null, new CustomEventClass.CancelableTimer_ObjectEventArgs(ObjectEventData));

                        // A periodic timer stays marked as started and flags each elapse. A
                        // one-shot timer clears IsTimerAlreadyStarted so that Restart will
                        // schedule a new loop.
                        if (isPeriodic)
                            IsTimerElapsed = true;
                        else
                            IsTimerAlreadyStarted = false;

                        result = isPeriodic;
                        return result;
                    }
                }
                return result;
            });
        }

        public void Stop()
        {
            IsTimerStarted = false;
            // Interlocked.Exchange installs the new source and returns the previous one in one
            // step, and the previous one is cancelled.
            Interlocked.Exchange(ref cancellation, new CancellationTokenSource()).Cancel();
            iterator = 0;
        }

        /// <summary>
        /// stops timerand starts again
        /// </summary>
        public void Restart(bool isPeriodic = false)
        {
            // A nonzero counter means a countdown is under way, so zeroing it restarts the count
            // inside the running loop. A new loop is started only if the last one-shot has already
            // fired. A zero counter leads to a full Stop and Start.
            if (iterator != 0)
            {
                iterator = 0;
                if (!IsTimerAlreadyStarted)
                    Start(isPeriodic);
            }
            else
            {
                Stop();
                Start(isPeriodic);
            }
        }
    }

}
