/*
 * Shared static state for the current climate readings: eco, comfort and humidity setpoints, two
 * timer times, and the temperature and humidity states. Setpoint setters round to one decimal and
 * raise SetPointChangedEvent with a tag telling which setpoint changed and the rounded value.
 * State setters raise the matching error event with true for en_Error and false for any other
 * state. Events fire on every assignment, even if the value does not change.
 */
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using System;

namespace Save_n_carry.Models.ClimateHelper
{
    public static class ClimateModel
    {

        /// <summary>
        /// Readonly and never assigned elsewhere here, so IsCollectionViewVisible always returns
        /// false.
        /// </summary>
        private static readonly bool isCollectionViewVisible = false;

        /// <summary>
        /// NaN until a value is assigned, so readers can tell a setpoint that was never set from a
        /// real zero.
        /// </summary>
        private static double currentEcoSetPoint = Double.NaN;
        private static double currentComfortSetPoint = Double.NaN;
        private static double currentHymiditySetPoint = Double.NaN;

        /// <summary>
        /// new DateTime() is DateTime.MinValue, the value returned until a time is stored.
        /// </summary>
        private static DateTime currentHymidityTimerTime = new DateTime();
        private static DateTime currentTemperatureTimerTime = new DateTime();

        private static ClimateState.TS_States currentTemperaturState;
        private static ClimateState.RH_States currentHumidityState;

        public static event ErrorForStateDelegate TSStateErrorEvent;
        public static event ErrorForStateDelegate HSStateErrorEvent;
        /// <summary>
        /// Subscribers get the already rounded value, the same one the getter returns.
        /// </summary>
        public static event SetPointChangedDelegate SetPointChangedEvent;

        public delegate void ErrorForStateDelegate(bool IsError);
        public delegate void SetPointChangedDelegate(SetPointChanges Setpoint, double Value);

        /// <summary>
        /// en_NOTDEFINED is never passed by the setters shown here; each setter sends its own
        /// member.
        /// </summary>
        public enum SetPointChanges { en_NOTDEFINED , en_CurrentEcoSetPoint, en_CurrentComfortSetPoint, en_CurrentHymiditySetPoint}

        public static double CurrentEcoSetPoint
        {
            get
            {
                return currentEcoSetPoint;
            }
            set
            {
                // Rounds before storing and notifying, so setting 21.47 stores 21.5 and reports
                // 21.5.
                currentEcoSetPoint = Math.Round(value, 1);
                SetPointChangedEvent?.Invoke(SetPointChanges.en_CurrentEcoSetPoint, currentEcoSetPoint);
            }
        }
        public static double CurrentComfortSetPoint
        {
            get
            {
                return currentComfortSetPoint;
            }
            set
            {
                currentComfortSetPoint = Math.Round(value, 1);
                SetPointChangedEvent?.Invoke(SetPointChanges.en_CurrentComfortSetPoint, currentComfortSetPoint);
            }
        }
        public static double CurrentHymiditySetPoint
        {
            get
            {
                return currentHymiditySetPoint;
            }
            set
            {
                currentHymiditySetPoint = Math.Round(value, 1);
                SetPointChangedEvent?.Invoke(SetPointChanges.en_CurrentHymiditySetPoint, currentHymiditySetPoint);
            }

        }

        public static DateTime CurrentHymidityTimerTime
        {
            get
            {
                return currentHymidityTimerTime;
            }

            set
            {
                currentHymidityTimerTime = value;
            }
        }

        public static DateTime CurrentTemperatureTimerTime
        {
            get
            {
                return currentTemperatureTimerTime;
            }

            set
            {
                currentTemperatureTimerTime = value;
            }
        }

        public static ClimateState.TS_States CurrentTemperaturState
        {
            get
            {
                return currentTemperaturState;
            }

            set
            {
                currentTemperaturState = value;

                // Any state other than en_Error raises the event with false, so subscribers can
                // clear an error display on the next assignment.
                if(value == ClimateState.TS_States.en_Error)
                {
                    TSStateErrorEvent?.Invoke(true);

                }
                else
                {
                    TSStateErrorEvent?.Invoke(false);
                }
            }
        }

        public static ClimateState.RH_States CurrentHumidityState
        {
            get
            {
                return currentHumidityState;
            }

            set
            {
                currentHumidityState = value;

                // Same rule for humidity: true only for en_Error, false on every other assignment.
                if (value == ClimateState.RH_States.en_Error)
                {
                    HSStateErrorEvent?.Invoke(true);
                }

                else
                {
                    HSStateErrorEvent?.Invoke(false);
                }
            }
        }

        public static bool IsCollectionViewVisible
        {
            get { return isCollectionViewVisible; }
        }
    }
}
