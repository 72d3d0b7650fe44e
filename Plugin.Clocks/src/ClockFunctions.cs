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
            ASTRO_IMPULS,
            // Further functions the app names; their values follow on from ASTRO_IMPULS.
            Astro_Nachmittag,
            Offset,
            mittlerweile_Versatz1,
            mittlerweile_Versatz2,
            mittlerweile_Versatz3,
            mittlerweile_Versatz4,
            // Other names the app uses for the functions above.
            Aktivierung = AKTIVIEREUNG,
            Astro = ASTRO_EIN_AUS,
            Astro_Vormittag = ASTRO_EIN_AUS,
            Ein_Aus_Funktion = EIN_AUS,
            EXTRA = EXTRA_EIN_AUS,
            Impuls_Funktion = IMPULS,
            Impuls_Funktion_ZE = ZUSATZ_IMPULS,
            Random = ZUFALL,
            Zyklus1 = ZYKLUS1,
            Zyklus1_Funktion = ZYKLUS1,
            Zyklus1_Funktion_ZE = ZUSATZ_ZYKLUS1,
            Zyklus2 = ZYKLUS2,
            Zyklus2_Funktion = ZYKLUS2,
            Zyklus2_Funktion_ZE = ZUSATZ_ZYKLUS2,
            Zyklus3 = ZYKLUS3,
            Zyklus3_Funktion = ZYKLUS3,
            Zyklus3_Funktion_ZE = ZUSATZ_ZYKLUS3,
            Zyklus4 = ZYKLUS4,
            Zyklus4_Funktion = ZYKLUS4,
            Zyklus4_Funktion_ZE = ZUSATZ_ZYKLUS4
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
            OFF,
            // Other names the app uses for the types above.
            Astro = ASTRO,
            Astrotyp = ASTRO,
            on_at_sunrise_off_at_sunset = ASTRO,
            SP1 = SONDERPORGRAMM,
            KINDERLEICHT = ZUSATZ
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
            JAHRESFUNKTION,
            // Further functions the app names; their values follow on from JAHRESFUNKTION.
            Invalid,
            ZufallsZeit,
            MinutenWechsel,
            IntraDay,
            TemporaryChange,
            Immer_EIN,
            Immer_AUS,
            // Other names the app uses for the functions above.
            None = OHNE,
            NONE = OHNE,
            Keine = OHNE,
            No_Special = OHNE,
            Normal = OHNE,
            Zeitschaltung = EINMAL,
            EasterDay = OSTERFUNKTION,
            Easter_Day = OSTERFUNKTION,
            Passah = OSTERFUNKTION,
            Feiertag = OSTERFUNKTION,
            Wochentagsfunktion = WOCHENTAGSFUNKTION,
            Yearfunction = JAHRESFUNKTION,
            Jahresverlängerung = JAHRESFUNKTION,
            Urlaubsschaltung = JAHRESFUNKTION,
            SeriellRepeat = JAHRESFUNKTION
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
            // Further types the app names; their values follow on from DAEMMERUNG.
            HotelClock,
            transponder,
            FUNCTION_TYPE_UNKNOWN,
            FUNCTION_TYPE_HYBRID_TIMESWITCH,
            FUNCTION_TYPE_HYBRID_FACTORYMODE,
            FUNCTION_TYPE_HYBRID_THIRDPARTY,
            FUNCTION_TYPE_HYBRID_REMOTECONTROL,
            FUNCTION_TYPE_HYBRID_USER,
            FUNCTION_TYPE_HYBRID_VIRTUAL,
            // Other names the app uses for the types above.
            Week = WEEK,
            week = WEEK,
            WeekClock = WEEK,
            Astro = ASTRO,
            astro = ASTRO,
            AstroClock = ASTRO,
            YearClock = YEAR,
            Shutter = SHUTTER,
            shutter = SHUTTER,
            BlindsClock = SHUTTER,
            Climate = CLIMATE,
            ClockThermostate = CLIMATE_TS,
            Hygrostat = CLIMATE_HS,
            TwilightSwitch = DAEMMERUNG,
            ZS_Twilight = DAEMMERUNG
        }
    }
}
