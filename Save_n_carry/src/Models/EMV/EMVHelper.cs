/*
 * Runs a timed check against a single BLE device. StartEMVAction stores the device, names the log
 * after its clock, and starts a timer. On each elapsed event, the device's time and date are
 * written, and a success line is logged and raised through EMVTelegrammChanged. A failed check, or
 * a direct StopEMVAction call, stops and discards the timer, writes the collected lines to a
 * timestamped file in the internal debug folder, clears them, and raises the error text. All state
 * is static, so one device is tracked at a time.
 */
using System;
using System.Collections.Generic;

using Plugin.Clocks;

using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Helper;

namespace Save_n_carry.Models.EMV
{
    public static class EMVHelper
    {
        #region Private Properties

        /// <summary>
        /// Holds the success lines from start until the next stop, which writes them out and
        /// empties the list.
        /// </summary>
        private static List<string> EMVLog { get; set; } = new List<string>();
        private static string EMVLogDeviceName { get; set; } = string.Empty;

        #endregion Private Properties

        #region Public Events

        public delegate void EMVResultDelegate(string result);

        public static event EMVResultDelegate EMVTelegrammChanged;

        #endregion

        #region Private Fields

        private static CancelableTimer _Timer;

        #endregion

        #region Private Properties

        /// <summary>
        /// The timer is created lazily. StopEMVAction sets it to null, so the next start gets a
        /// fresh timer with none of the earlier event subscriptions.
        /// </summary>
        private static CancelableTimer Timer
        {
            get
            {
                if (_Timer == null)
                {
                    _Timer = new CancelableTimer();
                }

                return _Timer;
            }
            set { _Timer = value; }
        }

        private static BLEDevice staticBLE { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false only for a null device. If no clock name can be derived, the name from an
        /// earlier run stays in use for the log file.
        /// </summary>
        public static bool StartEMVAction(this BLEDevice BLE, int SecondsToCheck)
        {
            if (BLE == null)
            {
                return false;
            }

            staticBLE = BLE;

            var (clock, _) = HelperClass<string>.ConvertBLEDeviceStructToClock(staticBLE.BLEDeviceStruct);

            if (clock != null)
            {
                EMVLogDeviceName = clock;
            }

            Timer.timespan = TimeSpan.FromSeconds(SecondsToCheck);
            Timer.TimerElapsedEvent += Timer_TimerElapsedEvent;

            Timer.Start(true);
            return true;
        }
        #endregion


        #region Private Methods
        private async static void Timer_TimerElapsedEvent(object sender, EventArgs e)
        {
            // Each failure below ends the whole test: a null result, a cancellation, an
            // unsuccessful write, or a missing payload.
            var result = await staticBLE?.WriteTimeDateAsync();

            if (result == null)
            {
                EMVHelper.StopEMVAction("Fehler");
                return;
            }

            if (result.IsCanceled)
            {
                EMVHelper.StopEMVAction("Fehler");
                return;
            }

            if (result.IsSuccessful == false)
            {
                EMVHelper.StopEMVAction("Fehler");
                return;
            }

            if (result.ResultObject == null)
            {
                EMVHelper.StopEMVAction("Fehler");
                return;
            }

            string sResult = string.Format("Gerät erfolgreich getestet:{0}", DateTime.Now);
            EMVLog.Add(sResult);
            EMVTelegrammChanged?.Invoke(sResult);
        }

        /// <summary>
        /// The log file is written even when Error is blank. Only the event is skipped when Error
        /// is null, empty or whitespace.
        /// </summary>
        public static void StopEMVAction(string Error)
        {
            Timer?.Stop();
            Timer = null;

            CreateLogFile();

            if (!(string.IsNullOrEmpty(Error) || string.IsNullOrWhiteSpace(Error)))
            {
                EMVTelegrammChanged?.Invoke(string.Format("{0} um: {1}", Error,DateTime.Now));
            }
        }

        private static void CreateLogFile()
        {
            var logPath = Models.Helper.StaticPaths.InternalDebug_Path;

            // The name is "EMV_Test_" followed by the device name and a yyyyMMdd_HHmmss stamp in
            // invariant culture. A second stop within the same second overwrites the earlier file.
            var fileName = string.Format("EMV_Test_{0}{1}.txt", EMVLogDeviceName, DateTime.Now.ToString("yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture));
            var logFile = System.IO.Path.Combine(logPath, fileName);

            using (var writer = new System.IO.StreamWriter(logFile))
            {
                EMVLog.ForEach(s =>
                {
                    writer.WriteLine(s);
                });
            }

            EMVLog.Clear();
        }

        #endregion


    }
}
