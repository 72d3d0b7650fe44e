/*
 * Holds five RC timing options with their allowed ranges, and converts option values between
 * stored numbers and display text. Each option starts at its minimum. Every property setter stores
 * the value as given, with no clamping and no equality check, then raises RCOptionsChanged, so
 * listeners are notified on every assignment. Values are clamped only when text is turned back
 * into a number through ConvertRCOptionsStringToInt.
 */
using System;
using Save_n_carry.Models.BluetoothLE;

namespace Save_n_carry.Models.Project
{
    public class RCOptionen
    {
        /// <summary>
        /// Backing fields start at each option's minimum. Static property initializers run before
        /// any instance exists, so these fields read the values declared below.
        /// </summary>
        private int _DisplayBeleuchtungTime = MinDisplayBeleuchtung;
        private int _AbfahrdauerTime = MinAbfahrdauer;
        private int _RückfahrimpulsTime = MinRückahrimpuls;
        private int _SperrzeitAbends = MinSperrzeitAbends;
        private int _SperrzeitMorgens = MinSperrzeitMorgens;

        /// <summary>
        /// ConvertRCOptionsIntToString treats these three options as seconds, so the ranges 30 to
        /// 360, 5 to 180 and 0 to 30 display as 00:30 to 06:00, 00:05 to 03:00 and 00:00 to 00:30.
        /// </summary>
        private static int MinDisplayBeleuchtung { get; } = 30;
        private static int MaxDisplayBeleuchtung { get; } = 360;
        private static int MinAbfahrdauer { get; } = 5;
        private static int MaxAbfahrdauer { get; } = 180;
        private static int MinRückahrimpuls { get; } = 0;
        private static int MaxRückahrimpuls { get; } = 30;
        /// <summary>
        /// The lock-time bounds are minutes and display as hours:minutes: 960 to 1380 is 16:00 to
        /// 23:00, and 180 to 600 is 03:00 to 10:00. Unlike the other bounds, these are public.
        /// </summary>
        public static int MinSperrzeitAbends { get; } = 960;
        public static int MaxSperrzeiAbends { get; } = 1380;
        public static int MinSperrzeitMorgens { get; } = 180;
        public static int MaxSperrzeitMorgens { get; } = 600;

        public delegate void ChangedEventHandler(object sender, EventArgs args);

        public event EventHandler RCOptionsChanged;

        public enum RCOptionsEnum
        {
            Displaybeleuchtung,
            Abfahrdauer,
            Rueckfahrimpuls,
            Sperrzeitabends,
            Sperrzeitmorgens,
            Schaltzeit
        }

        public int DisplayBeleuchtungTime 
        {
            get
            {
                return _DisplayBeleuchtungTime;
            }
            set
            {
                _DisplayBeleuchtungTime = value;
                // The event is raised with a null sender, so handlers cannot tell from it which
                // instance changed.
                RCOptionsChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public int AbfahrdauerTime
        {
            get
            {
                return _AbfahrdauerTime;
            }
            set
            {
                _AbfahrdauerTime = value;
                RCOptionsChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public int RückfahrimpulsTime
        {
            get
            {
                return _RückfahrimpulsTime;
            }
            set
            {
                _RückfahrimpulsTime = value;
                RCOptionsChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public int SperrzeitAbends
        {
            get
            {
                return _SperrzeitAbends;
            }
            set
            {
                _SperrzeitAbends = value;
                RCOptionsChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public int SperrzeitMorgens
        {
            get
            {
                return _SperrzeitMorgens;
            }
            set
            {
                _SperrzeitMorgens = value;
                RCOptionsChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Schaltzeit shares the minutes case with the lock times. For example, 30 seconds shows as
        /// 00:30 and 1380 minutes shows as 23:00.
        /// </summary>
        public static string ConvertRCOptionsIntToString(int iValue, RCOptionsEnum TimeFormat)
        {
            string outPutString = null;
            string[] DateFormats = new string[2] {"mm\\:ss", "hh\\:mm" };
            TimeSpan tsConvertTime = new TimeSpan();

            switch(TimeFormat)
            {
                case (RCOptionsEnum.Displaybeleuchtung):
                case (RCOptionsEnum.Abfahrdauer):
                case (RCOptionsEnum.Rueckfahrimpuls):
                    tsConvertTime = new TimeSpan(0, 0, iValue);
                    outPutString = tsConvertTime.ToString(DateFormats[0]);
                    break;
                case (RCOptionsEnum.Sperrzeitabends):
                case (RCOptionsEnum.Sperrzeitmorgens):
                case (RCOptionsEnum.Schaltzeit):
                    tsConvertTime = new TimeSpan(0,iValue, 0);
                    outPutString = tsConvertTime.ToString(DateFormats[1]);
                    break;
            }

            return outPutString;
        }

        /// <summary>
        /// Parses hours:minutes text back to hours*60+minutes and clamps it to this class's bounds,
        /// except for Schaltzeit. For Displaybeleuchtung, "00:10" gives 10, which is raised to 30,
        /// while "06:00" stays 360. Text that fails to parse returns 0 without clamping.
        /// </summary>
        public static int ConvertRCOptionsStringToInt(string sValue, RCOptionsEnum TimeFormat)
        {
            int retVal = 0;
            TimeSpan ts = new TimeSpan();

            try
            {
                ts = TimeSpan.Parse(sValue);
                retVal = (ts.Hours * 60) + ts.Minutes;

                switch (TimeFormat)
                {
                    case (RCOptionsEnum.Displaybeleuchtung):
                        if (retVal > MaxDisplayBeleuchtung)
                            retVal = MaxDisplayBeleuchtung;
                        if (retVal < MinDisplayBeleuchtung)
                            retVal = MinDisplayBeleuchtung;
                        break;
                    case (RCOptionsEnum.Abfahrdauer):
                        if (retVal > MaxAbfahrdauer)
                            retVal = MaxAbfahrdauer;
                        if (retVal < MinAbfahrdauer)
                            retVal = MinAbfahrdauer;
                        break;
                    case (RCOptionsEnum.Rueckfahrimpuls):
                        if (retVal > MaxRückahrimpuls)
                            retVal = MaxRückahrimpuls;
                        if (retVal < MinRückahrimpuls)
                            retVal = MinRückahrimpuls;
                        break;
                    case (RCOptionsEnum.Sperrzeitabends):
                        if (retVal > MaxSperrzeiAbends)
                            retVal = MaxSperrzeiAbends;
                        if (retVal < MinSperrzeitAbends)
                            retVal = MinSperrzeitAbends;
                        break;
                    case (RCOptionsEnum.Sperrzeitmorgens):
                        if (retVal > MaxSperrzeitMorgens)
                            retVal = MaxSperrzeitMorgens;
                        if (retVal < MinSperrzeitMorgens)
                            retVal = MinSperrzeitMorgens;
                        break;
                    case (RCOptionsEnum.Schaltzeit):
                        break;
                }
            }
            catch (Exception e)
            {

            }
            return retVal;
        }
    }
}
