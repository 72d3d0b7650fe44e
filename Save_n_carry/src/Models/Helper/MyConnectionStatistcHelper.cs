/*
 * Collects timings for the stages of a device connection. Callers start and stop a static
 * Stopwatch in pairs around each stage, and the class also keeps a retry counter and a list of
 * per-channel read times. Most start and stop methods carry Conditional("DEBUG"), so their call
 * sites disappear from other builds. StartOverallStopWatch begins a run and clears the channel
 * list. StopOverallStopWatch ends it, gathers each stage's rounded elapsed time into a dictionary
 * when the connection succeeded, and then resets all watches. All state is static and shared by
 * every caller.
 */
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;

namespace Save_n_carry.Models.Helper
{
    public static class MyConnectionStatistcHelper
    {
        /// <summary>
        /// Spans the whole run, from StartOverallStopWatch to StopOverallStopWatch; the stage
        /// watches below time parts inside it.
        /// </summary>
        public static Stopwatch OverallTimeWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ConnectionStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ServiceDiscoveryStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch UARTReadyStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch DeviceUnlockedStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ReadDeviceUnlockedStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch WriteDeviceUnlockedStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ReadPincodeStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch UpdateDatabaseStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ReadDeviceConfigStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ReadRemoteChannelStopWatch { get; private set; } = new Stopwatch();

        public static Stopwatch ReadSensorStopWatch { get; private set; } = new Stopwatch();


        /// <summary>
        /// Pairs of channel number and rounded read time in ms, appended by
        /// StopReadRemoteChannelStopWatch and cleared when an overall run starts.
        /// </summary>
        private static List<(int, double)> ChannelStateTimings { get; set; } = new List<(int, double)>();

        /// <summary>
        /// Raised by IncrementConnectionRetry and set to zero by ResetConnectionRetry or
        /// StartConnectionStopWatch.
        /// </summary>
        public static int NumberOfConnectionRetries { get; private set; } = 0;

        /// <summary>
        /// A running watch is left alone, so a repeated start keeps the time already measured. A
        /// stopped watch is zeroed by Restart, so stage times never add up across separate
        /// start/stop pairs.
        /// </summary>
        private static void Start(Stopwatch watch)
        {
            if (watch.IsRunning)
                return;

            watch.Restart();
        }

        /// <summary>
        /// Stopping keeps Elapsed intact until ResetAllStopWatches, and stopping an already stopped
        /// watch changes nothing.
        /// </summary>
        private static void Stop(Stopwatch watch)
        {
            if (watch == null)
                return;

            watch.Stop();
        }

        //StartWatches
        [Conditional("DEBUG")]
        public static void StartOverallStopWatch()
        {
            Start(OverallTimeWatch);
            // Clearing here, not in ResetAllStopWatches, keeps the channel timings until the next
            // run starts.
            ChannelStateTimings.Clear();
        }

        [Conditional("DEBUG")]
        public static void StartConnectionStopWatch()
        {
            Start(ConnectionStopWatch);

            // Each new connection sequence counts its retries from zero.
            ResetConnectionRetry();
        }

        [Conditional("DEBUG")]
        public static void StartServiceDiscoveryStopWatch()
        {
            Start(ServiceDiscoveryStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartUARTReadyStopWatch()
        {
            Start(UARTReadyStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartDeviceUnlockedStopWatch()
        {
            Start(DeviceUnlockedStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartReadDeviceUnlockedStopWatch()
        {
            Start(ReadDeviceUnlockedStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartWriteDeviceUnlockedStopWatch()
        {
            Start(WriteDeviceUnlockedStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartReadPincodeStopWatch()
        {
            Start(ReadPincodeStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartUpdatedatabseStopWatch()
        {
            Start(UpdateDatabaseStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartReadDeviceConfigStopWatch()
        {
            Start(ReadDeviceConfigStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StartReadRemoteChannelStopWatch()
        {
            Start(ReadRemoteChannelStopWatch);
        }

        /// <summary>
        /// This start method has no Conditional attribute, so its calls remain in every build,
        /// whereas calls to StopReadSensorStopWatch exist only in DEBUG builds.
        /// </summary>
        public static void StartReadSensorStopWatch()
        {
            Start(ReadSensorStopWatch);
        }

        //Stop Watches
        [Conditional("DEBUG")]
        public static void StopOverallStopWatch(bool ConnectionResult, string ConnectedDevice)
        {
            Stop(OverallTimeWatch);

            if (OverallTimeWatch == null)
                return;

            if (ConnectionResult)
            {
                // Runs only for a successful connection. Overall, discovery and device-unlock
                // times are rounded to 100 ms, the others to RoundOff's default of 10 ms.
                // ReadRemoteChannelStopWatch has no key of its own and contributes only through
                // the per-channel entries added below.
                Dictionary<string, string> ConnectionDictionary = new Dictionary<string, string>()
                {
                    {"Overalltime:", string.Format("{0} ms", OverallTimeWatch.ElapsedMilliseconds.RoundOff(100)) },
                    {"Needed retries:", string.Format("{0}", NumberOfConnectionRetries) },
                    {"Connection time:", string.Format("{0} ms", ConnectionStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"Discovery time:", string.Format("{0} ms", ServiceDiscoveryStopWatch.ElapsedMilliseconds.RoundOff(100)) },
                    {"UART subscribe time:", string.Format("{0} ms", UARTReadyStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"read device lock time:", string.Format("{0} ms", ReadDeviceUnlockedStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"write device pincode time:", string.Format("{0} ms", WriteDeviceUnlockedStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"read pincode time:", string.Format("{0} ms", ReadPincodeStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"device unlock time:", string.Format("{0} ms", DeviceUnlockedStopWatch.ElapsedMilliseconds.RoundOff(100)) },
                    {"update database with new pincode time:", string.Format("{0} ms", UpdateDatabaseStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"Reading device config time:", string.Format("{0} ms", ReadDeviceConfigStopWatch.ElapsedMilliseconds.RoundOff()) },
                    {"Reading sensor time:", string.Format("{0} ms", ReadSensorStopWatch.ElapsedMilliseconds.RoundOff()) }
                };

                // Each channel number becomes its own key; a channel timed twice in one run keeps
                // its latest timing.
                foreach (var ChannelStateTiming in ChannelStateTimings)
                {
                    ConnectionDictionary[$"{ChannelStateTiming.Item1}"] = $"{ChannelStateTiming.Item2}";
                }
            }

            // The reset also runs for failed connections, so every run's stage times start from
            // zero; the channel list is left for StartOverallStopWatch to clear.
            ResetAllStopWatches();
        }

        [Conditional("DEBUG")]
        public static void StopConnectionStopWatch()
        {
            Stop(ConnectionStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopServiceDiscoveryStopWatch()
        {
            Stop(ServiceDiscoveryStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopUARTReadyStopWatch()
        {
            Stop(UARTReadyStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopDeviceUnlockedStopWatch()
        {
            Stop(DeviceUnlockedStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopReadDeviceUnlockedStopWatch()
        {
            Stop(ReadDeviceUnlockedStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopWriteDeviceUnlockedStopWatch()
        {
            Stop(WriteDeviceUnlockedStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopReadPincodeStopWatch()
        {
            Stop(ReadPincodeStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopUpdatedatabaseStopWatch()
        {
            Stop(UpdateDatabaseStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopReadDeviceConfigStopWatch()
        {
            Stop(ReadDeviceConfigStopWatch);
        }

        [Conditional("DEBUG")]
        public static void StopReadRemoteChannelStopWatch(int ChannelNo)
        {
            Stop(ReadRemoteChannelStopWatch);

            if (ReadRemoteChannelStopWatch == null)
                return;

            // One channel watch is shared by all channels. Because Start restarts a stopped watch,
            // each entry holds only that channel's own read, e.g. 847 ms is stored as 850.
            ChannelStateTimings.Add((ChannelNo, ReadRemoteChannelStopWatch.ElapsedMilliseconds.RoundOff()));
        }

        [Conditional("DEBUG")]
        public static void StopReadSensorStopWatch()
        {
            Stop(ReadSensorStopWatch);
        }

        /// <summary>
        /// Rounds a millisecond count to the nearest multiple of RoundtoNext with Math.Round, which
        /// sends exact halves to the even neighbour. For example, 1234 with 10 gives 123.4 → 123 →
        /// 1230, and 1234 with 100 gives 12.34 → 12 → 1200. 1250 with 100 gives 12.5 → 12 → 1200. A
        /// step of 0 returns the count unrounded.
        /// </summary>
        public static double RoundOff(this long value, double RoundtoNext = 10)
        {
            TimeSpan ConnectionTImeSpan = TimeSpan.FromMilliseconds(Convert.ToDouble(value));

            if (RoundtoNext.CompareTo(0) == 0)
            {
                return ConnectionTImeSpan.TotalMilliseconds;
            }

            return Math.Round(ConnectionTImeSpan.TotalMilliseconds / RoundtoNext) * RoundtoNext;
        }

        [Conditional("DEBUG")]
        public static void TrackAnalytics(string EventGroup, Dictionary<string, string> Parameters = null)
        {
            // Sends an App Center Analytics event and attaches the properties only when a
            // dictionary is given.
            if (Parameters != null)
                Analytics.TrackEvent(EventGroup, Parameters);
            else Analytics.TrackEvent(EventGroup);
        }

        public static void IncrementConnectionRetry()
        {
            // The pre-increment and the assignment both target the same property, so each call
            // raises the count by exactly one.
            NumberOfConnectionRetries = ++NumberOfConnectionRetries;
        }

        public static void ResetConnectionRetry()
        {
            NumberOfConnectionRetries = 0;
        }

        /// <summary>
        /// Reset stops each watch and zeroes its elapsed time, so the next Start begins from
        /// nothing even if a watch was left running.
        /// </summary>
        private static void ResetAllStopWatches()
        {
            OverallTimeWatch.Reset();
            ConnectionStopWatch.Reset();
            ServiceDiscoveryStopWatch.Reset();
            UARTReadyStopWatch.Reset();
            DeviceUnlockedStopWatch.Reset();
            ReadDeviceUnlockedStopWatch.Reset();
            WriteDeviceUnlockedStopWatch.Reset();
            ReadPincodeStopWatch.Reset();
            UpdateDatabaseStopWatch.Reset();
            ReadDeviceConfigStopWatch.Reset();
            ReadRemoteChannelStopWatch.Reset();
            ReadSensorStopWatch.Reset();
        }

        [Conditional("DEBUG")]
        private static void ShowDebugPopup(Dictionary<string, string> ConnectionDictionary)
        {
            // DisplayAlert is UI work, so it is queued onto the main thread; the message shows one
            // "key: value" line per dictionary entry.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert("ConnectionTimings:", string.Join(Environment.NewLine, ConnectionDictionary.Select(a => a.Key + ": " + a.Value)) ?? "", "Ok");
            });
        }
    }
}
