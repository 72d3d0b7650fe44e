/*
 * Builds a fixed table of NFC clock definitions for DALTATOR_SC_List, a static member declared
 * elsewhere in the partial Clocks class. Gerate_Daltator_List builds one ClockSettings object per
 * model and appends it to that list. Each object carries its own nested ClockOptions,
 * ClockFunctions and TransferTechnology instances. Between them these hold the allowed summer-time
 * rules, position methods, languages, switching functions and types, and the NFC password enum
 * value. The method keeps no state of its own, and its only effect is the Add calls on that shared
 * static list. The using directive supplies List<T> for every nested option list.
 */
using System.Collections.Generic;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        #region --- NFC Access ---
        #region - List Access
        #region Get ClockSettings from NFC Code -> ProdCodeName
        /// <summary>
        /// Appends five fixed NFC product definitions to DALTATOR_SC_List, in the order 72113,
        /// 72213, 72102, 72103, 72203. Nothing is removed or checked before adding, so calling this
        /// method a second time puts a second copy of every entry into the list. Code that searches
        /// the list by ClockName or NFC password then finds the first match, which is the entry
        /// added earliest. Each definition sits in its own brace block so that every one can
        /// declare a local named NewItem without clashing with the others.
        /// </summary>
        private static void Gerate_Daltator_List()
        {
            {
                #region - Add new Clock Daltator-SC No Wlan
                // Every initializer below creates new List instances, so no two entries share a
                // list object, and later changing one entry's summerTimes or clockLanguages leaves
                // the other entries untouched. All five entries agree on DisplayAvailabe true,
                // Technology NFC, and the same three posMethods in the same order. This first
                // entry is the one-channel WEEK model: MaxSWTs is 56, it offers all four
                // summer-time choices and fifteen languages, and it has three Schaltfunktionen and
                // three Schalttypen. It does not assign is1813Easy or IsLanguageAvailable, so both
                // keep whatever default ClockSettings and ClockOptions give them, unlike 72102,
                // which sets both explicitly.
                var NewItem = new ClockSettings()
                {
                    ClockName = "72113 NFC",           // setting.get_ProdName()

                    Channels = 1,                       // setting.get_ProdVariationName() 1 or 2
                    MaxSWTs = 56,
                    clockOptions = new ClockOptions()
                    {
                        // 0: off, 1:  Europe , 2: USA (Nord Amerika), 3: Australia
                        summerTimes = new List<SummerTimes.en_SummerTimes>()
                        {
                                    SummerTimes.en_SummerTimes.None,
                                    SummerTimes.en_SummerTimes.Europe,
                                    SummerTimes.en_SummerTimes.USA,
                                    SummerTimes.en_SummerTimes.Australia,



                        },
                        DisplayAvailabe = true,                 // Has the clock a display (Displaynr 0x1000)

                        posMethods = new List<ClockPosMethods.en_PosMethods>()                  // What is available as position location method.
                        {
                                    ClockPosMethods.en_PosMethods.CountryAndZip,               // setting.get_ProdCountry()
                                    ClockPosMethods.en_PosMethods.Coordinates_GPS,             //setting.get_ProdGPSLat(); setting.get_ProdGPSLong();
                                    ClockPosMethods.en_PosMethods.Coordinates_Manuell,            // Locaton from cordinates from location
                        },
                        clockLanguages = new List<ClockLanguages.en_Languages>
                                {
                                    ClockLanguages.en_Languages.Cestina,
                                    ClockLanguages.en_Languages.Danks,
                                    ClockLanguages.en_Languages.Deutsch,
                                    ClockLanguages.en_Languages.Englisch,
                                    ClockLanguages.en_Languages.Espanol,
                                    ClockLanguages.en_Languages.Francais,
                                    ClockLanguages.en_Languages.Italiano,
                                    ClockLanguages.en_Languages.Magyar,
                                    ClockLanguages.en_Languages.Nederlands,
                                    ClockLanguages.en_Languages.Norsk,
                                    ClockLanguages.en_Languages.Polski,
                                    ClockLanguages.en_Languages.Portugues,
                                    ClockLanguages.en_Languages.Romana,
                                    ClockLanguages.en_Languages.Suomi,
                                    ClockLanguages.en_Languages.Svenska
                                }
                    },

                    clockFunctions = new ClockFunctions()
                    {
                        ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,//setting.get_ProdTimedSwitchesPerDay()
                        Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                        {
                                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        },
                        Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                                    ClockFunctions.en_Available_Schalttypen.ZUSATZ,
                        }
                    },// END clock function


                    transferTechnology = new TransferTechnology()
                    {
                        Technology = TransferTechnology.en_Transfertechnology.NFC,   // setting.get_ProdWirelessType
                        NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
                    },
                };
                // Add runs only after the whole initializer, nested objects included, has been
                // evaluated, so the list never receives a half-built entry. If the list starts
                // empty, this entry lands at index 0, ahead of the other four. NewItem goes out of
                // scope at the closing brace, so after this line the list is the only place in
                // this method that still refers to the object.
                DALTATOR_SC_List.Add(NewItem);
                #endregion --------------------------------
            }
            {
                #region - Add new Clock Daltator-SC No Wlan
                // Matches 72113 in every value except three: ClockName, Channels set to 2, and
                // NFC_Password SC1820_password instead of SC1810_password. In all five entries the
                // third character of ClockName equals Channels, for example 72113 gives 1 and
                // 72213 gives 2. Each initializer is a separate copy, not derived from another, so
                // an edit to the feature lists of 72113 does not reach this entry and has to be
                // made here as well.
                var NewItem = new ClockSettings()
                {
                    ClockName = "72213 NFC",           // setting.get_ProdName()

                    Channels = 2,                       // setting.get_ProdVariationName() 1 or 2
                    MaxSWTs = 56,
                    clockOptions = new ClockOptions()
                    {
                        // 0: off, 1:  Europe , 2: USA (Nord Amerika), 3: Australia
                        summerTimes = new List<SummerTimes.en_SummerTimes>()
                        {
                                    SummerTimes.en_SummerTimes.None,
                                    SummerTimes.en_SummerTimes.Europe,
                                    SummerTimes.en_SummerTimes.USA,
                                    SummerTimes.en_SummerTimes.Australia,



                        },
                        DisplayAvailabe = true,                 // Has the clock a display (Displaynr 0x1000)

                        posMethods = new List<ClockPosMethods.en_PosMethods>()                  // What is available as position location method.
                                {
                                    ClockPosMethods.en_PosMethods.CountryAndZip,               // setting.get_ProdCountry()
                                    ClockPosMethods.en_PosMethods.Coordinates_GPS,             //setting.get_ProdGPSLat(); setting.get_ProdGPSLong();
                                    ClockPosMethods.en_PosMethods.Coordinates_Manuell,            // Locaton from cordinates from location
                        },
                        clockLanguages = new List<ClockLanguages.en_Languages>
                                {
                                    ClockLanguages.en_Languages.Cestina,
                                    ClockLanguages.en_Languages.Danks,
                                    ClockLanguages.en_Languages.Deutsch,
                                    ClockLanguages.en_Languages.Englisch,
                                    ClockLanguages.en_Languages.Espanol,
                                    ClockLanguages.en_Languages.Francais,
                                    ClockLanguages.en_Languages.Italiano,
                                    ClockLanguages.en_Languages.Magyar,
                                    ClockLanguages.en_Languages.Nederlands,
                                    ClockLanguages.en_Languages.Norsk,
                                    ClockLanguages.en_Languages.Polski,
                                    ClockLanguages.en_Languages.Portugues,
                                    ClockLanguages.en_Languages.Romana,
                                    ClockLanguages.en_Languages.Suomi,
                                    ClockLanguages.en_Languages.Svenska
                                }
                    },
                    clockFunctions = new ClockFunctions()
                    {
                        ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,//setting.get_ProdTimedSwitchesPerDay()
                        Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                        {
                                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                                    ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        },
                        Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                                    ClockFunctions.en_Available_Schalttypen.ZUSATZ,
                        }
                    },// END clock function
                    transferTechnology = new TransferTechnology()
                    {
                        Technology = TransferTechnology.en_Transfertechnology.NFC,   // setting.get_ProdWirelessType
                        NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
                    },
                };
                // This is the second Add. From an empty start this entry is at index 1, directly
                // after its one-channel counterpart 72113, so the two WEEK entries sit next to
                // each other at the front of the list.
                DALTATOR_SC_List.Add(NewItem);
                #endregion --------------------------------
            }

            {
                #region - Add new Clock Daltator-SC Astro No Wlan
                // This is the most restricted entry, and the only one that sets is1813Easy to true
                // and IsLanguageAvailable to false. MaxSWTs drops from 56 to 4, and summerTimes
                // keeps only None and Europe. clockLanguages holds Englisch alone, and Schalttypen
                // has just ASTRO. Its Schaltfunktionen list puts NACHT_EIN_AUS before
                // ASTRO_EIN_AUS, the reverse of 72103 and 72203, so any code that reads these
                // lists by position sees a different order here. Its password value is
                // SC1813_password.
                var NewItem = new ClockSettings()
                {
                    ClockName = "72102 NFC",           // setting.get_ProdName()
                    is1813Easy = true,

                    Channels = 1,                       // setting.get_ProdVariationName() 1 or 2
                    MaxSWTs = 4,
                    clockOptions = new ClockOptions()
                    {
                        // 0: off, 1:  Europe , 2: USA (Nord Amerika), 3: Australia
                        summerTimes = new List<SummerTimes.en_SummerTimes>()
                        {
                                    SummerTimes.en_SummerTimes.None,
                                    SummerTimes.en_SummerTimes.Europe,



                        },
                        DisplayAvailabe = true,                 // Has the clock a display (Displaynr 0x1000)

                        posMethods = new List<ClockPosMethods.en_PosMethods>()                  // What is available as position location method.
                                {
                                    ClockPosMethods.en_PosMethods.CountryAndZip,               // setting.get_ProdCountry()
                                    ClockPosMethods.en_PosMethods.Coordinates_GPS,             //setting.get_ProdGPSLat(); setting.get_ProdGPSLong();
                                    ClockPosMethods.en_PosMethods.Coordinates_Manuell,            // Locaton from cordinates from location
                        },
                        IsLanguageAvailable = false,
                        clockLanguages = new List<ClockLanguages.en_Languages>
                                {
                                   ClockLanguages.en_Languages.Englisch,

                                }
                    },
                    clockFunctions = new ClockFunctions()
                    {
                        ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,//setting.get_ProdTimedSwitchesPerDay()
                        Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                        {
                                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS

                        },
                        Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                        }
                    }, // END clock function

                    transferTechnology = new TransferTechnology()
                    {
                        Technology = TransferTechnology.en_Transfertechnology.NFC,   // setting.get_ProdWirelessType
                        NFC_Password = TransferTechnology.en_NFCPasswords.SC1813_password
                    },
                };
                // This is the third Add. From an empty start this entry is at index 2, after the
                // two WEEK entries and before the two ASTRO entries with the full feature set that
                // follow.
                DALTATOR_SC_List.Add(NewItem);
                #endregion --------------------------------
            }

            {
                #region - Add new Clock Daltator-SC Astro No Wlan
                // This is the one-channel ASTRO entry with the full feature set. Like the WEEK
                // entries, it has MaxSWTs 56, all four summer-time rules and fifteen languages.
                // Its four Schaltfunktionen and four Schalttypen differ from the WEEK entries:
                // they add EXTRA_EIN_AUS and EXTRA, include the ASTRO choices, and drop IMPULS,
                // ZUSATZ_IMPULS and ZUSATZ. It shares ClockFunctionType ASTRO with 72102, so that
                // field alone does not separate the two entries. They differ in the flags,
                // MaxSWTs, the lists and the password value.
                var NewItem = new ClockSettings()
                {
                    ClockName = "72103 NFC",           // setting.get_ProdName()

                    Channels = 1,                       // setting.get_ProdVariationName() 1 or 2
                    MaxSWTs = 56,
                    clockOptions = new ClockOptions()
                    {
                        // 0: off, 1:  Europe , 2: USA (Nord Amerika), 3: Australia
                        summerTimes = new List<SummerTimes.en_SummerTimes>()
                        {
                                    SummerTimes.en_SummerTimes.None,
                                    SummerTimes.en_SummerTimes.Europe,
                                    SummerTimes.en_SummerTimes.USA,
                                    SummerTimes.en_SummerTimes.Australia,



                        },
                        DisplayAvailabe = true,                 // Has the clock a display (Displaynr 0x1000)

                        posMethods = new List<ClockPosMethods.en_PosMethods>()                  // What is available as position location method.
                                {
                                    ClockPosMethods.en_PosMethods.CountryAndZip,               // setting.get_ProdCountry()
                                    ClockPosMethods.en_PosMethods.Coordinates_GPS,             //setting.get_ProdGPSLat(); setting.get_ProdGPSLong();
                                    ClockPosMethods.en_PosMethods.Coordinates_Manuell,            // Locaton from cordinates from location
                        },
                        clockLanguages = new List<ClockLanguages.en_Languages>
                                {
                                    ClockLanguages.en_Languages.Cestina,
                                    ClockLanguages.en_Languages.Danks,
                                    ClockLanguages.en_Languages.Deutsch,
                                    ClockLanguages.en_Languages.Englisch,
                                    ClockLanguages.en_Languages.Espanol,
                                    ClockLanguages.en_Languages.Francais,
                                    ClockLanguages.en_Languages.Italiano,
                                    ClockLanguages.en_Languages.Magyar,
                                    ClockLanguages.en_Languages.Nederlands,
                                    ClockLanguages.en_Languages.Norsk,
                                    ClockLanguages.en_Languages.Polski,
                                    ClockLanguages.en_Languages.Portugues,
                                    ClockLanguages.en_Languages.Romana,
                                    ClockLanguages.en_Languages.Suomi,
                                    ClockLanguages.en_Languages.Svenska
                                }
                    },
                    clockFunctions = new ClockFunctions()
                    {
                        ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,//setting.get_ProdTimedSwitchesPerDay()
                        Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                        {
                                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        },
                        Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                                    ClockFunctions.en_Available_Schalttypen.PERMANENT,                        ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
                    }, // END clock function

                    transferTechnology = new TransferTechnology()
                    {
                        Technology = TransferTechnology.en_Transfertechnology.NFC,   // setting.get_ProdWirelessType
                        NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
                    },
                };
                // This is the fourth Add. From an empty start this entry is at index 3, and only
                // 72203 is added after it.
                DALTATOR_SC_List.Add(NewItem);
                #endregion --------------------------------
            }

            {
                #region - Add new Clock Daltator-SC Astro No Wlan
                // This is the two-channel twin of 72103. The only values that differ are
                // ClockName, Channels set to 2, and NFC_Password SC1824_password in place of
                // SC1814_password, the same way 72213 relates to 72113. All five entries carry a
                // different NFC_Password value. So even where two entries match in everything but
                // Channels, the password enum value by itself still picks out exactly one of these
                // five.
                var NewItem = new ClockSettings()
                {
                    ClockName = "72203 NFC",           // setting.get_ProdName()

                    Channels = 2,                       // setting.get_ProdVariationName() 1 or 2
                    MaxSWTs = 56,
                    clockOptions = new ClockOptions()
                    {
                        // 0: off, 1:  Europe , 2: USA (Nord Amerika), 3: Australia
                        summerTimes = new List<SummerTimes.en_SummerTimes>()
                        {
                                    SummerTimes.en_SummerTimes.None,
                                    SummerTimes.en_SummerTimes.Europe,
                                    SummerTimes.en_SummerTimes.USA,
                                    SummerTimes.en_SummerTimes.Australia,



                        },
                        DisplayAvailabe = true,                 // Has the clock a display (Displaynr 0x1000)

                        posMethods = new List<ClockPosMethods.en_PosMethods>()                  // What is available as position location method.
                                {
                                    ClockPosMethods.en_PosMethods.CountryAndZip,               // setting.get_ProdCountry()
                                    ClockPosMethods.en_PosMethods.Coordinates_GPS,             //setting.get_ProdGPSLat(); setting.get_ProdGPSLong();
                                    ClockPosMethods.en_PosMethods.Coordinates_Manuell,            // Locaton from cordinates from location
                        },
                        clockLanguages = new List<ClockLanguages.en_Languages>
                                {
                                    ClockLanguages.en_Languages.Cestina,
                                    ClockLanguages.en_Languages.Danks,
                                    ClockLanguages.en_Languages.Deutsch,
                                    ClockLanguages.en_Languages.Englisch,
                                    ClockLanguages.en_Languages.Espanol,
                                    ClockLanguages.en_Languages.Francais,
                                    ClockLanguages.en_Languages.Italiano,
                                    ClockLanguages.en_Languages.Magyar,
                                    ClockLanguages.en_Languages.Nederlands,
                                    ClockLanguages.en_Languages.Norsk,
                                    ClockLanguages.en_Languages.Polski,
                                    ClockLanguages.en_Languages.Portugues,
                                    ClockLanguages.en_Languages.Romana,
                                    ClockLanguages.en_Languages.Suomi,
                                    ClockLanguages.en_Languages.Svenska
                                }
                    },
                    clockFunctions = new ClockFunctions()
                    {
                        ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,//setting.get_ProdTimedSwitchesPerDay()
                        Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>()
                        {
                                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        },
                        Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                                    ClockFunctions.en_Available_Schalttypen.PERMANENT,                        ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
                    }, // END clock function

                    transferTechnology = new TransferTechnology()
                    {
                        Technology = TransferTechnology.en_Transfertechnology.NFC,   // setting.get_ProdWirelessType
                        NFC_Password = TransferTechnology.en_NFCPasswords.SC1824_password
                    },
                };
                // This adds the last definition, so 72203 ends up at the end of DALTATOR_SC_List.
                DALTATOR_SC_List.Add(NewItem);
                #endregion --------------------------------
            }
        }
        #endregion
        #endregion --- Get value from list
        #endregion --- NFC Access ---
    }
}
