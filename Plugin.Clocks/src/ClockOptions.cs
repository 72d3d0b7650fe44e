using System;
using System.Collections.Generic;
using static Plugin.Clocks.RCOutputModeClass;

namespace Plugin.Clocks
{
    //*******************************************************************************
    // Klasse mit Optionen für das Clockfunctions/Device Control Fragment
    // als Übergabeparameter,
    // ist im Prinzip ein struct als reine Datenhalter-klasse
    //*******************************************************************************
    public class ClockOptions
    {

        /// <summary>
        /// This delegate type is unused by the event below, which is declared with the plain
        /// EventHandler.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, EventArgs args);
        /// <summary>
        /// Raised by every timed option setter with a tuple of the changed option and the new value
        /// as sender, and empty arguments; handlers have to cast the sender to that tuple to see
        /// which option changed.
        /// </summary>
        public event EventHandler RCOptionsChanged;

        public enum RCOptionsEnum
        {
            Displaybeleuchtung,
            Abfahrdauer,
            Rueckfahrimpuls,
            Sperrzeitabends,
            Sperrzeitmorgens,
            Schaltzeit,
            // Further options the app names; their values follow on from Schaltzeit.
            AUTOMATIC,
            // Other names the app uses for the options above.
            AbfahrDauer = Abfahrdauer,
            Runtime = Abfahrdauer,
            RueckfahrImpuls = Rueckfahrimpuls,
            ReturnImpuls = Rueckfahrimpuls,
            AbfahrZeitpunktSpaetSperre = Sperrzeitabends,
            NotLaterThan = Sperrzeitabends,
            AbfahrZeitpunktFruehSperre = Sperrzeitmorgens,
            NotEarlierThan = Sperrzeitmorgens,
            _24hrs = Schaltzeit
        }


        /// <summary>
        /// These three lists have no initializer and stay null until assigned.
        /// </summary>
        public List<SummerTimes.en_SummerTimes> summerTimes { get; set; }
        public List<ClockLanguages.en_Languages> clockLanguages { get; set; }
        public List<ClockPosMethods.en_PosMethods> posMethods { get; set; }

        /// <summary>
        /// Liste der definierten Externen Inputs
        /// </summary>
        public List<ExternalInputDefinition> ExternalInputDefinitions { get; set; } = new List<ExternalInputDefinition>();

        /// <summary>
        /// ob die astro Sperrzeit verfügbar ist
        /// </summary>
        public bool IsAstroBlockingAvailable { get; set; }
        /// <summary>
        /// Externe Inputs verfügbar,
        /// und nur dann die folgenden Optionen Verfügbar
        /// </summary>
        public bool IsExternalInputAvailable { get; set; }
        /// <summary>
        /// ob das Programm auf Sichtbar und verfügbar geschaltet werden soll
        /// </summary>
        public bool IsExtInputModeVisible { get; set; }
        /// <summary>
        /// ob die Funktion auf Sichtbar und verfügbar geschaltet werden können soll
        /// </summary>
        public bool IsExtInputFunctionVisible { get; set; }
        /// <summary>
        /// Liste der möglichen Einstellungswerte für jeden Kanal
        /// </summary>
        public ExtInputChannel ExtInput_Ch1 { get; set; } = new ExtInputChannel();
        /// <summary>
        /// Liste der möglichen Einstellungswerte für jeden Kanal
        /// </summary>
        public ExtInputChannel ExtInput_Ch2 { get; set; } = new ExtInputChannel();
        /// <summary>
        /// Liste der möglichen Einstellungswerte für jeden Kanal
        /// </summary>
        public ExtInputChannel ExtInput_Ch3 { get; set; } = new ExtInputChannel();
        /// <summary>
        /// Liste der möglichen Einstellungswerte für jeden Kanal
        /// </summary>
        public ExtInputChannel ExtInput_Ch4 { get; set; } = new ExtInputChannel();
        /// <summary>
        /// ob die Treppenhausautomatik verfügbar ist
        /// </summary>
        public bool IsStairwayOffWarningAvailable { get; set; }
        /// <summary>
        /// ob die Rückfahrimpuls verfügbar ist
        /// </summary>
        public bool IsRueckfahrImpulsAvailable { get; set; }
        /// <summary>
        /// ob die Abfahrdauer verfügbar ist
        /// </summary>
        public bool IsAbfahrdauerAvailable { get; set; }
        /// <summary>
        /// ob die Random Zeitverschiebung verfügbar ist
        /// </summary>
        public bool IsRandomAvailable { get; set; }
        /// <summary>
        /// die Anzahl der unterstützen ExtInput Channel
        /// </summary>
        public int ExtInputChannelCount { get; set; }

        /// <summary>
        /// ob die Displaybeleuchtung verfügbar ist
        /// </summary>
        public bool DisplaybeleuchtungAvailable { get; set; }

        /// <summary>
        /// Starts at the minimum of 30 seconds.
        /// </summary>
        private int _DisplayBeleuchtungTime = MinDisplayBeleuchtung;
        /// <summary>
        /// entripptes Feld muss eine Sekundenzahl enthalten
        /// </summary>
        public int DisplayBeleuchtungTime
        {
            get { return _DisplayBeleuchtungTime; }
            // No range check is made against the minimum and maximum below, and the event fires on
            // every set, even if the value is unchanged.
            set { _DisplayBeleuchtungTime = value;
                RCOptionsChanged?.Invoke((RCOptionsEnum.Displaybeleuchtung, value), EventArgs.Empty);
            }
        }


        /// <summary>
        /// Unlike the others this starts at its maximum, 240 seconds.
        /// </summary>
        private int _AbfahrdauerTime = MaxAbfahrdauer;
        /// <summary>
        /// entripptes Feld muss eine Sekundenzahl enthalten
        /// </summary>
        public int AbfahrdauerTime
        {
            get { return _AbfahrdauerTime; }
            set { _AbfahrdauerTime = value;
                // Raised inside the setter, so a handler sees the new value already stored.
                RCOptionsChanged?.Invoke((RCOptionsEnum.Abfahrdauer, value), EventArgs.Empty);
            }
        }


        /// <summary>
        /// Starts at 0, the minimum pulse time.
        /// </summary>
        private int _RückfahrimpulsTime = MinRückahrimpuls;
        /// <summary>
        /// entripptes Feld muss eine Sekundenzahl enthalten
        /// </summary>
        public int RückfahrimpulsTime
        {
            get { return _RückfahrimpulsTime; }
            set { _RückfahrimpulsTime = value;
                RCOptionsChanged?.Invoke((RCOptionsEnum.Rueckfahrimpuls, value), EventArgs.Empty);
            }
        }


        /// <summary>
        /// Starts at 960, which is 60 * 16.
        /// </summary>
        private int _SperrzeitAbends = MinSperrzeitAbends;
        /// <summary>
        /// entripptes Feld muss einen Zeitstempel als Sekundenwert enthalten 
        /// </summary>
        public int SperrzeitAbends
        {
            get { return _SperrzeitAbends; }
            set
            {
                // The value is stored before the event is raised, and any value is accepted.
                _SperrzeitAbends = value;
                RCOptionsChanged?.Invoke((RCOptionsEnum.Sperrzeitabends, value), EventArgs.Empty);
            }
        }
        

        /// <summary>
        /// Starts at 180, which is 60 * 3.
        /// </summary>
        private int _SperrzeitMorgens = MinSperrzeitMorgens;
        /// <summary>
        /// entripptes Feld muss einen Zeitstempel als Sekundenwert enthalten 
        /// </summary>
        public int SperrzeitMorgens
        {
            get { return _SperrzeitMorgens; }
            set { _SperrzeitMorgens = value;
                RCOptionsChanged?.Invoke((RCOptionsEnum.Sperrzeitmorgens, value), EventArgs.Empty);
            }
        }


        /// <summary>
        /// Display lighting range is 30 to 360 seconds; the setters do not enforce these limits.
        /// </summary>
        public static int MinDisplayBeleuchtung { get; } = 30;
        public static int MaxDisplayBeleuchtung { get; } = 360;

        public static int MinAbfahrdauer { get; } = 5;
        public static int MaxAbfahrdauer { get; } = 240;

        public static int MinRückahrimpuls { get; } = 0;
        public static int MaxRückahrimpuls { get; } = 30;

        /// <summary>
        /// The evening lock range is 960 to 1380, that is 60 * 16 to 60 * 23; read as minutes these
        /// are 16:00 to 23:00.
        /// </summary>
        public static int MinSperrzeitAbends { get; } = 60 * 16;
        public static int MaxSperrzeiAbends { get; } = 60 * 23;

        /// <summary>
        /// The morning lock range is 180 to 600, 60 * 3 to 60 * 10, or 3:00 to 10:00 in minutes.
        /// </summary>
        public static int MinSperrzeitMorgens { get; } = 60 * 3;
        public static int MaxSperrzeitMorgens { get; } = 60 * 10;



        /// <summary>
        /// Liste der möglichen RC Ausgabe Modi,
        /// wird auf der SC90 verwendet
        /// </summary>
        public List<RCOutputModeClass.en_OutputModes> AvailableOutputModes { get; set; } = new List<RCOutputModeClass.en_OutputModes>();
        /// <summary>
        /// entripptes Feld, und enthält true/false,
        /// true=> die RC Ausgabe auf dem SC90 ist auswählbar
        /// </summary>
        public RCOutputModeClass.en_OutputModes RCOutputMode { get; set; }
        /// <summary>
        /// entripptes Feld, und enthält true/false,
        /// true  => es kann gesteuert werden, ob die ExtInput zu deaktviert wird, oder nicht
        /// </summary>
        public bool IsExtInputDeactivatable { get; set; } = true;

        /// <summary>
        /// entripptes Feld, und enthält true/false,
        /// true  => es kann gesteuert werden, ob die ExtInput zu deaktviert wird, oder nicht
        /// </summary>
        public bool IsLanguageAvailable { get; set; } = true;

        /// <summary>
        /// entripptes Feld, und enthält true/false,
        /// true  => die Nummerie für Display so eingestellt werden kann daher auch Verfügbar
        /// </summary>
        public bool DisplayAvailabe { get; set; } = true;



        //Konstruktor
        public ClockOptions() { }



    }
}
