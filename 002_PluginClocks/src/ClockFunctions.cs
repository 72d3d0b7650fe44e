using Plugin.BLE_ProductDefines;
using System.Collections.Generic;

namespace Plugin.Clocks
{
    //Funktionen einer Clock
    public class ClockFunctions
    {
        /// <summary>
        /// Das brand der Clock,
        /// </summary>
        private en_ClockfunctionType _ClockfunctionType = ClockFunctions.en_ClockfunctionType.WEEK;
        /// <summary>
        /// enthält den Typ der Clock.
        /// </summary>
        public ClockFunctions.en_ClockfunctionType ClockFunctionType
        {
            // The type defaults to WEEK until set.
            get { return _ClockfunctionType; }
            set { _ClockfunctionType = value; }
        }
        /// <summary>
        /// Liste der zuordbaren Schaltfunktionen (Ein, Aus, Zyklus1,...)
        /// </summary>
        public List<en_Available_Schaltfunktionen> Schaltfunktionen { get; set; } = new List<en_Available_Schaltfunktionen>();
        /// <summary>
        /// Liste der zuordbaren Schalttypen (Standard, Zusatz, Permanent, Sonderprogramm etc)
        /// </summary>
        public List<en_Available_Schalttypen> Schalttypen { get; set; } = new List<en_Available_Schalttypen>();
        /// <summary>
        /// Liste der möglichen Sonderfunktionen
        /// Einmal-Funktion, Ostern,Wochentagsprogramm etc..
        /// </summary>
        public List<en_Available_Sonderfunktionen> Sonderfunktionen { get; set; } = new List<en_Available_Sonderfunktionen>();

        /// <summary>
        /// Liste der möglichen Hybrid Device Types (Gruppentypen)
        /// </summary>
        public List<HybridClockTypesClass> Available_HybridDeviceTypes { get; set; } = new List<HybridClockTypesClass>();

        /// <summary>
        /// Definiert die in der Uhr verfügbaren Channelfunktionen
        /// </summary>
        public List<ClockChannelFunctions> ChannelFunctions { get; set; } = new List<ClockChannelFunctions>();




       

        /// <summary>
        /// damit kann aus der Android Interface Klasse übergeben werden, dass es sich um eine RC handelt
        /// </summary>
        public bool IsRCClock { get; set; } = false;
        /// <summary>
        /// damit kann aus der Android Interface Klasse übergeben werden, dass es sich um einen Broadcast Handsender handelt
        /// </summary>
        public bool IsRemoteAvailable { get; set; } = false;
        /// <summary>
        /// Die diversen von der Rc unterstützen Schaltfunktionen
        /// </summary>
        public enum en_Available_Schaltfunktionen
        {
            /// <summary>
            /// Members carry no explicit values, so their numbers follow declaration order;
            /// inserting or reordering members shifts the numbers of all later ones.
            /// </summary>
            AKTIVIEREUNG,
            ASTRO_EIN_AUS,
            NACHT_EIN_AUS,
            EIN_AUS,
            EXTRA_EIN_AUS,
            ZYKLUS1,
            ZYKLUS2,
            ZYKLUS3,
            ZYKLUS4,
            IMPULS,
            ZUSATZ_ZYKLUS1,
            ZUSATZ_ZYKLUS2,
            ZUSATZ_ZYKLUS3,
            ZUSATZ_ZYKLUS4,
            ZUSATZ_IMPULS,
            ZUFALL,
            ASTRO_IMPULS
        }
        /// <summary>
        /// Die diversen von der Rc unterstützen Schalttypen
        /// </summary>
        public enum en_Available_Schalttypen
        {
            /// <summary>
            /// Numbers follow declaration order, so STANDARD is 3, not 0.
            /// </summary>
            ASTRO,
            PERMANENT,
            SONDERPORGRAMM,
            STANDARD,
            ZUSATZ,
            EXTRA,
            OFF
        }
        /// <summary>
        /// Die diversen von der Rc unterstützen Sonderfunktionen
        /// </summary>
        public enum en_Available_Sonderfunktionen
        {
            /// <summary>
            /// OHNE is 0 and therefore the default value of this enum.
            /// </summary>
            OHNE,
            EINMAL,
            OSTERFUNKTION,
            WOCHENTAGSFUNKTION,
            JAHRESFUNKTION
        }
        /// <summary>
        /// Die diversen von der Rc unterstützen Funktionstypen
        /// </summary>
        public enum en_ClockfunctionType
        {
            /// <summary>
            /// WEEK is 0, which matches the default of the backing field above.
            /// </summary>
            WEEK,
            ASTRO,
            YEAR,
            MASTER,
            SHUTTER,
            CLIMATE,
            CLIMATE_TS,
            CLIMATE_HS,
            DAEMMERUNG,
        }
    }
}
