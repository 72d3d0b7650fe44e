/*
 * Holds the clock's option settings: position method, location, summer-time rule, clock language,
 * random mode, four pulse/pause cycles and display lighting. The constructor picks a defaults
 * object by the running branded edition and copies it into the properties. Setting UpdateView
 * raises the Changed event so a listener can refresh. GetLaenderIndex and GetLandFromIndex convert
 * between country names and list positions. ZyklusStruct and its nested TimeStruct turn pulse and
 * pause seconds into hour, minute and second parts and judge a cycle's validity once, when it is
 * built.
 */
using System;
using System.Linq;
using static Plugin.Clocks.SummerTimes;
using static Plugin.Clocks.ClockLanguages;
using static Plugin.Clocks.ClockPosMethods;
using Save_n_carry.Models.Astro;
using static Save_n_carry.Models.Astro.PLZKoordinatenDatenbank;
using static Save_n_carry.Models.Project.Optionen;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.Models.Project
{
    /// <summary>
    /// The constructor fills every setting from the edition defaults. The Transfer flags and
    /// UpdateView are separate state that the constructor leaves at their initial values.
    /// </summary>
    public class Optionen
    {
        //-----------------------------------------------------------------------------
        // Properties der Einstellungen in der Klasse
        //-----------------------------------------------------------------------------
        public en_PosMethods PosMethod { get; set; }                    // gibt den verwendeten Ortsmetode an

        public string Country
        {                 // gibt das Land im Klartext an
            get;
            set;
        }
        public int Latitude { get; set; }    // bei manueller Eingabe
        
        public int Longitude { get; set; }   // bei manueller Eingabe
        public double GMT { get; set; }                                 // bei manueller Eingabe
        
        public string ZIPString { get; set; }                           // ZIP-Code im Klartext
        
        public int ZIPIndex { get; set; }                               // ZIP-Index

        public en_SummerTimes SummerTime { get; set; }                  // hält die aktuell verwendete Zeitumstellung
        public en_Languages Language { get; set; }                      // hält die aktuell zu verwendent Sprache, die von der Uhr genutzt wird

        // Random ON/OFF
        public bool Random { get; set; }                                // schaltet den Zufallsmodus für Sprachen ein (wenn verfügbar)
        
        // Zyklus1 ON/OFF
        public ZyklusStruct Cycle1 { get; set; }
        
        // Zyklus2 ON/OFF
        public ZyklusStruct Cycle2 { get; set; }
        
        // Zyklus3 ON/OFF
        public ZyklusStruct Cycle3 { get; set; }

        // Zyklus4 ON/OFF
        public ZyklusStruct Cycle4 { get; set; }
        /// <summary>
        /// Starts as true and is not touched by the constructor, unlike
        /// DisplaybeleuchtungAvailable, which comes from the edition defaults.
        /// </summary>
        public bool LanguageAvailable { get; set; } = true;
        public bool DisplaybeleuchtungAvailable { get; set; }
        public int DisplaybeleuchtungTime { get; set; }

        /***
         * Flag needed in order to update the view in the Options View
         */
        public bool TransferSWTs { set; get; } = false;
        /// <summary>
        /// These flags have public setters, so code outside this class can raise or clear them.
        /// </summary>
        public bool TransferTime { set; get; } = false;
        public bool TransferSummerTime { set; get; } = false;
        public bool TransferPosMethod { set; get; } = false;
        public bool TransferLanguage { set; get; } = false;
        public bool TransferRandom { set; get; } = false;
        /// <summary>
        /// The cycle flags have private setters, so only code inside this class can change them.
        /// </summary>
        public bool TransferCycle1 { get; private set; } = false;
        public bool TransferCycle2 { get; private set; } = false;
        public bool TransferCycle3 { get; private set; } = false;
        public bool TransferCycle4 { get; private set; } = false;

        // Backing field for the view model propery above
        private bool _UpdateView;
        /// <summary>
        /// The setter raises Changed on every assignment, even when the new value equals the
        /// current one. Writing false therefore notifies listeners as well.
        /// </summary>
        public bool UpdateView
        {
            set {
                _UpdateView = value;
                OnChanged(EventArgs.Empty);
            }
            get => _UpdateView;
        }
        //Instance of Delegate
        public event EventHandler Changed;
        /// <summary>
        /// With no subscribers Changed is null and nothing happens. The method is virtual, so a
        /// derived class can add work or suppress the event.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        //-----------------------------------------------------------------------------
        // Konstruktoren
        //-----------------------------------------------------------------------------
        public Optionen()
        {
            // This first instance is always replaced, because every branch of the switch, default
            // included, assigns Defaults.
            var Defaults = new OEMOptionsStruct();

            // Defaults come from the branded edition; any edition not listed here falls back to
            // the VelteNix defaults.
            switch (OEMModel.OEMApp)
            {
                case en_oem_id.OEM_VELTENIX:
                    {
                        Defaults = OEMModel.CreateVelteNixDefaultOptions();
                        break;
                    }
                case en_oem_id.OEM_TALBEFEN:
                    {
                        Defaults = OEMModel.CreateTalbeFenDefaultOptions();
                        break;
                    }
                case en_oem_id.OEM_ZALMEVEX:
                    {
                        Defaults = OEMModel.CreateZalmevexDefaultOptions();
                        break;
                    }
                case en_oem_id.OEM_DALTATOR:
                    {
                        Defaults = OEMModel.CreateDaltatorDefaultOptions();
                        break;
                    }
                case en_oem_id.OEM_MELDANIX:
                    {
                        Defaults = OEMModel.CreateMELDANIXDefaultOptions();
                        break;
                    }
                default:
                    {
                        Defaults = OEMModel.CreateVelteNixDefaultOptions();
                        break;
                    }
            }

            // Only values held by the defaults object are copied. LanguageAvailable, the Transfer
            // flags and UpdateView keep their initializers.
            PosMethod = Defaults.OEMPosMethod;
            Country = Defaults.OEMCountry;
            ZIPString = Defaults.OEMZipString;
            Latitude = Defaults.OEMLatitude;
            Longitude = Defaults.OEMLongitude;
            GMT = Defaults.OEMGMT;
            ZIPIndex = Defaults.OEMZIPIndex;
            Random = Defaults.OEMRandomActive;
            SummerTime = Defaults.OEMSummerTime;
            Language = Defaults.OEMLanguage;
            // ZyklusStruct is a value type, so each cycle is copied. Later changes to Cycle1 do
            // not reach the defaults object, and the defaults object cannot change Cycle1.
            Cycle1 = Defaults.Cycle1;
            Cycle2 = Defaults.Cycle2;
            Cycle3 = Defaults.Cycle3;
            Cycle4 = Defaults.Cycle4;
            DisplaybeleuchtungAvailable = Defaults.DisplaybeleuchtungAvailable;
            DisplaybeleuchtungTime = Defaults.DisplaybeleuchtungTime;
        }
        //-----------------------------------------------------------------------------
        // Methoden
        //-----------------------------------------------------------------------------
        /***
         * getter methods for string properties for the site view
         */
        public string GetPosMethodForView()
        {
            return null;
        }

        public void SetPosMethodFromString(string value)
        {
        }
        /*
         * Set the available texts for the position methods pickers which is depending on the position method oem setting
         */
        public string[] GetPosMethodAuswahl()
        {
             return SetTextsForPosMethod();
        }
        
        private string[] SetTextsForPosMethod()
        {
            return null;
        }
  
        /***
         * getter method for string properties for the site view
         */
        public string GetSommerWinterForView()
        {
            return null;
        }
        
        public void SetSommerWinterAuswahl(string value)
        {
        }
        /***
         * Getter methods for the view
         */
        public string[] GetUhrenspracheAuswahl()
        {
            return null;
        }

        public string[] GetAppSpracheAuswahl()
        {
            return null;
        }

        public string GetUhrenspracheForView()
        {
            return null;
        }

        /***
        * Setter methods for the Language
        */
        public void SetUhrenspracheAuswahl(string value)
        {
        }
        /***
        * setter methods for the Language ofthe clock
        */
        public void SetUhrenspracheFromIndex(int Index)
        {
        }

        /// <summary>
        /// Runs a linear search over PLZLaenderV19List and returns the position of the first entry
        /// equal to Land, or -1. A two-letter input is first turned into a full name by
        /// SetLandFromLaenderKuerzel. The comparison is string.Equals, which is ordinal and
        /// case-sensitive. A null Land throws on Length as soon as the list has an entry. With an
        /// empty list the method returns -1 without reading Land.
        /// </summary>
        public int GetLaenderIndex(string Land)
        {
            for (int i = 0; i < PLZLaenderV19.PLZLaenderV19List.Length; i++)
            {
                if (Land.Length == 2)
                { // it is therefor a Länderkürzel and can be used
                    Land = SetLandFromLaenderKuerzel(Land);
                }
                if (Land.Equals(PLZLaenderV19.PLZLaenderV19List.ElementAt(i)))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads CurrentPLZLanderList by position. ElementAt throws ArgumentOutOfRangeException for
        /// an index outside the list, including the -1 that GetLaenderIndex returns for an unknown
        /// country.
        /// </summary>
        public string GetLandFromIndex(int Index)
        {
            return PLZKoordinatenDatenbank.CurrentPLZLanderList.ElementAt(Index);
        }
        /// <summary>
        /// A cycle has an active flag plus a pulse time and a pause time, both given in seconds. It
        /// is a value type, so it is copied whenever it is passed or read from a property.
        /// </summary>
        public struct ZyklusStruct
        {
            private bool _aktiv;
            private bool _valid;

            private TimeStruct _puls;
            private TimeStruct _pause;

            /// <summary>
            /// C# requires every field of a struct to be assigned before the constructor can call
            /// the IsValid setter or CheckIfValid. That is why _valid is assigned first. The stored
            /// validity then becomes CheckIfValid's result. For example, pulse 30 with pause 3600
            /// gives true, and pulse 0 gives false.
            /// </summary>
            public ZyklusStruct(bool IsAktiv, int PulsValue, int PauseValue, bool IsValid = false)
            {
                _aktiv = IsAktiv;
                _puls = new TimeStruct(PulsValue);
                _pause = new TimeStruct(PauseValue);
                _valid = IsValid;
                this.IsValid = CheckIfValid();
            }

            /// <summary>
            /// These setters do not recompute IsValid. After Puls or Pause is replaced, the flag
            /// still reflects the values from construction unless IsValid is set directly.
            /// </summary>
            public bool Aktiv { set => _aktiv = value; get => _aktiv; }

            public TimeStruct Puls { set => _puls = value; get => _puls; }
            public TimeStruct Pause { set => _pause = value; get => _pause; }

            /// <summary>
            /// These getters return the same values as the Aktiv, Puls and Pause properties. The
            /// TimeStruct results are copies.
            /// </summary>
            public bool GetAktivState()
            {
                return _aktiv;
            }

            public TimeStruct GetPulsValue()
            {
                return _puls;
            }

            public TimeStruct GetPauseValue()
            {
                return _pause;
            }

            public bool IsValid
            {
                set => _valid = value;
                get => _valid;
            }
             
            /// <summary>
            /// Both times must lie strictly between 0 and 36000 seconds, which is ten hours. For
            /// example, pulse 35999 with pause 1 passes. Pulse 36000 fails, and so does any zero or
            /// negative value.
            /// </summary>
            private bool CheckIfValid()
            {
                if (Puls.TimeInSeconds > 0 && Puls.TimeInSeconds < 10 * 3600)
                {
                    if (Pause.TimeInSeconds > 0 && Pause.TimeInSeconds < 10 * 3600)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Stores a total in seconds next to its hour, minute and second split.
            /// </summary>
            public struct TimeStruct
            {
                private int _time;
                private int _hours;
                private int _miuntes;
                private int _seconds;
                /// <summary>
                /// The four setters are independent. Setting TimeInSeconds does not update Hours,
                /// Minutes or Seconds, and setting a part does not update the total.
                /// </summary>
                public int TimeInSeconds
                {
                    set => _time = value;
                    get => _time;
                }

                public int Hours
                {
                    set => _hours = value;
                    get => _hours;
                }

                public int Minutes
                {
                    set => _miuntes = value;
                    get => _miuntes;
                }

                public int Seconds
                {
                    set => _seconds = value;
                    get => _seconds;
                }


                /// <summary>
                /// Integer division gives whole hours. The remainder is then split into minutes and
                /// seconds. For example, 3725 gives 1 hour, leaves 125, then 2 minutes and 5
                /// seconds. Division truncates toward zero, so -3725 splits into -1, -2 and -5.
                /// </summary>
                public TimeStruct(int Time)
                {
                    _time = Time;


                    _hours = (int)(Time / 3600);
                    _miuntes = (Time - (_hours * 3600)) / 60;
                    _seconds = Time - ((_hours * 3600) + (_miuntes * 60));
                }
            }
        }

        /// <summary>
        /// Although the name says struct, this is a class and therefore a reference type. It only
        /// carries values, and the Optionen constructor copies them out one by one after an
        /// OEMModel factory method builds it.
        /// </summary>
        public class OEMOptionsStruct
        {
            public en_PosMethods OEMPosMethod { set; get; }

            public string OEMCountry { set; get; }
            public string OEMZipString { set; get; } 

            public int OEMLatitude { set; get; }
            public int OEMLongitude { set; get; }
            public double OEMGMT { set; get; } 
            public int OEMZIPIndex { set; get; }

            public bool OEMRandomActive { set; get; }

            public en_SummerTimes OEMSummerTime { set; get; }
            public en_Languages OEMLanguage { set; get; }

            public ZyklusStruct Cycle1 { set; get; }

            public ZyklusStruct Cycle2 { set; get; }

            public ZyklusStruct Cycle3 { set; get; }

            public ZyklusStruct Cycle4 { set; get; }

            public bool DisplaybeleuchtungAvailable { set; get; }

            public int DisplaybeleuchtungTime { set; get; }
        }
    }
}
