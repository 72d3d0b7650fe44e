/*
 * Fills the shared static lists HM_SC_List and HM_Development_List with one ClockSettings per
 * clock model and role. Each entry is built inline or by GenerateSC8840, GenerateSC98pro4,
 * GenerateRC214Pro4 or GenerateRC26Easy, some of them from ChannelFunctionGenerator lists. Local
 * flags at the top decide, group by group, whether an entry is added and to which list, so some
 * entries are built and then added nowhere. Bluetooth LE entries are told apart by OEM id, clock
 * type, OEM_ClockID and, for hybrids, the OEM_Hybrid_DeviceType/OEM_Hybrid_ClockType pair; NFC
 * entries by an NFC password value. The method only appends and never clears, so each call adds
 * another full set in Add-call order.
 */
using System.Collections.Generic;
using static Plugin.Clocks.SummerTimes;
using Plugin.BLE_ProductDefines;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        /// <summary>
        /// Builds the device catalogue by adding each model's ClockSettings to HM_SC_List, or to
        /// HM_Development_List for models routed there. The order of the Add calls is the order of
        /// the entries in each list, so moving a block moves that model in the list.
        /// </summary>
        private static void Generate_HM_Lists()
        {
            // The climate block further down is wrapped in this flag. With it false, none of the
            // four climate entries is built or added.
            bool Klima_Clocks_Active = true;
            // Guards the "173 113 pro4" entry. While this is false, that entry is never built, and
            // its SC clock id 6 stays unused among the entries shown here.
            bool Clock_InDevelopment = false;
            // Controls both RC 26.14 entries (pro4 and easy). With this false and
            // Development_Mode_Active false, each RC 26.14 entry is built but added to neither
            // list.
            bool Show_RC26 = false;
            // Controls only the four SC 88 entries. The SC 44 entries above are added whatever
            // this flag holds.
            bool ShowClocks = true;
            // Controls only the four SC 98 entries.
            bool Show_SC98 = true;
            // When true, every flag-gated group (SC 88, SC 98, RC 26.14) goes to
            // HM_Development_List instead of HM_SC_List, whatever its Show flag says. Entries not
            // gated by a flag still go to HM_SC_List.
            bool Development_Mode_Active = false;

            #region Clock_Definitions

            #region SC2841

            #region SC2841_10

            // Weekly 1-channel Bluetooth LE model. Within clock type SC, OEM_ClockID tells the
            // models apart. The ids used in this file are 0 and 1 (weekly), 2 and 3 (astro), 6
            // (in-development astro), 7-10 (SC 88), 11-14 (SC 98) and 15-16 (SC 44). A new SC
            // model needs an id not in that set.
            ClockSettings HM_SC_2841_pro4 = new ClockSettings()
            {
                ClockName = "SC 28.11 pro4 // 172 411 pro4",

                Channels = 1,

                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                        en_SummerTimes.USA,
                        en_SummerTimes.Australia,
                    },
                    DisplayAvailabe = true,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    clockLanguages = new List<ClockLanguages.en_Languages>()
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
                        ClockLanguages.en_Languages.Svenska,
                    },
                    IsRandomAvailable = true,
                },

                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.SC,
                    OEM_ClockID = 0
                },
            };

            // Added first, so this is the first entry of HM_SC_List.
            HM_SC_List.Add(HM_SC_2841_pro4);
            #endregion SC2841_10

            #region SC2841_20

            // Two-channel twin of the entry above. It differs only in Channels and in OEM_ClockID
            // 1, so the two need distinct ids under the same OEM id and clock type.
            ClockSettings HM_SC_2841_20_pro4 = new ClockSettings()
            {
                ClockName = "SC 28.21 pro4 // 172 421 pro4",
                Channels = 2,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                        en_SummerTimes.USA,
                        en_SummerTimes.Australia,
                    },
                    DisplayAvailabe = true,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    clockLanguages = new List<ClockLanguages.en_Languages>()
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
                        ClockLanguages.en_Languages.Svenska,
                    },
                    IsRandomAvailable = true,
                },

                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.SC,
                    OEM_ClockID = 1
                },
            };

            // Added right after the 1-channel weekly model, keeping the pair together in the list.
            HM_SC_List.Add(HM_SC_2841_20_pro4);
            #endregion SC2841_20

            #region EA_1611_pro4_Week

            // Hybrid model in its weekly role. Hybrid entries reuse OEM_ClockID 0, 1 and 2, and
            // the value follows the hardware: 0 for every EA 36.22 entry, 1 for every EA 46.22
            // entry, 2 for every EA 16.11 entry. The role comes from OEM_Hybrid_DeviceType
            // together with OEM_Hybrid_ClockType. Here that is Blind with 0; the astro variant
            // uses Blind with 1.
            ClockSettings HM_EA_1611_pro4_Week = new ClockSettings()
            {
                ClockName = "EA 16.11 pro4 [SC Week]",
                Channels = 1,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsRandomAvailable = true,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 1,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // Button-mode inputs offer Toggle and StairwayTimer, and Switch mode
                            // offers only Toggle. So the stairway timer, and the stairway
                            // off-warning enabled above, only apply to a button input.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                                ExternalInputClass.en_InputFunction.StairwayTimer,
                            }
                        },
                        
                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                } },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // Lists the device types this EA 16.11 can be switched to. It has
                            // Blind, Temperature and Hyrostat but no Gate. The EA 36.22 entries
                            // list Blind and Gate, and the EA 46.22 entries list all four.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind, 
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature, 
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat, 
                        },


                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 2,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                    OEM_Hybrid_ClockType = 0,
                },
            };

            // Added after the SC weekly models, so the three EA weekly entries follow them in
            // order 16.11, 36.22, 46.22.
            HM_SC_List.Add(HM_EA_1611_pro4_Week);

            #endregion EA_1611_pro4_Week

            #region EA_3622_pro4_Week

            // Two-channel hybrid in its weekly role, with OEM_ClockID 0 shared by every EA 36.22
            // entry. It keeps the Blind/0 role pair of the other weekly hybrids, so within id 0 it
            // is told apart from the astro (Blind/1) and RC (Gate/0) entries only by those two
            // fields.
            ClockSettings HM_EA_3622_pro4_Week = new ClockSettings()
            {
                ClockName = "EA 36.22 pro4 [SC Week]",
                Channels = 2,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsRandomAvailable = true,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExtInput_Ch2 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // Same button/switch function split as the 1-channel model. The
                            // definitions apply per mode, not per channel, so both ExtInput
                            // channels draw from this one list.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                                ExternalInputClass.en_InputFunction.StairwayTimer,
                            }
                        },

                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                } },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // Offers Blind and Gate but no climate types, unlike the EA 16.11 and
                            // EA 46.22 entries.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind, 
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate, 
                            
                        },


                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 0,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                    OEM_Hybrid_ClockType = 0,
                },
            };

            // The EA 36.22 weekly entry sits between the 16.11 and 46.22 weekly entries.
            HM_SC_List.Add(HM_EA_3622_pro4_Week);
            #endregion EA_3622_pro4_Week

            #region EA_4622_pro4_Week

            // Two-channel hybrid in its weekly role with OEM_ClockID 1, the id shared by every EA
            // 46.22 entry. Its device-type list is the widest in the file, covering all four
            // hybrid device types.
            ClockSettings HM_EA_4622_pro4_Week = new ClockSettings()
            {
                ClockName = "EA 46.22 pro4 [SC Week]",
                Channels = 2,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsRandomAvailable = true,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExtInput_Ch2 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // The button/switch function split is the same as on the other weekly
                            // hybrids.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                                ExternalInputClass.en_InputFunction.StairwayTimer,
                            }
                        },

                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                } },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                        ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ
                    },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // Blind is first in the list and also matches OEM_Hybrid_DeviceType
                            // below.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind, 
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate, 
                            
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,                            
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,                            
                        },


                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 1,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                    OEM_Hybrid_ClockType = 0,
                },
            };

            // This closes the weekly group. The SC 44 and SC 88 entries come next.
            HM_SC_List.Add(HM_EA_4622_pro4_Week);
            #endregion EA_4622_pro4_Week
            #endregion SC2841

            #region SC4841
            // One channel-function list is generated for each channel count. GenerateSC8840
            // receives the list that matches its channel argument: 1 with the 1-channel list, 2
            // with the 2-channel list.
            List<ClockChannelFunctions> ChannelFunctions_1_Channel = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions(1);
            // This list is used only by SC 44.21. SC 88.20 gets its own list from a separate call
            // further down.
            List<ClockChannelFunctions> ChannelFunctions_2_Channel = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions(2);

            // The last argument is the SC clock id, 15 here. It has to stay out of the ids 7-10
            // used by the SC 88 calls, since both groups come from the same generator with the
            // same OEM id.
            ClockSettings SC_44_11 = GenerateSC8840("SC 44.11 pro4", 1, ChannelFunctions_1_Channel
                                                        , BLEProductDefines.en_oem_id.miderel_velrevia
                                                        , 15);
            // These two overrides run after the generator returns, so they replace the
            // external-input settings it set up. Moving them before the call, or dropping them,
            // leaves SC 44 with the SC 88 external-input setup.
            SC_44_11.clockOptions.ExtInputChannelCount = 0;
            // This is kept in step with the count above: no inputs, and none offered.
            SC_44_11.clockOptions.IsExternalInputAvailable = false;

            // SC clock id 16, paired with the 2-channel function list.
            ClockSettings SC_44_21 = GenerateSC8840("SC 44.21 pro4", 2, ChannelFunctions_2_Channel, BLEProductDefines.en_oem_id.miderel_velrevia, 16);
            // Same override as for SC 44.11, and for the same reason it comes after generation.
            SC_44_21.clockOptions.ExtInputChannelCount = 0;
            // This availability flag is cleared together with the zero ExtInputChannelCount set
            // just above, so both fields on this entry say the same thing: no external inputs.
            // Setting only one of them would leave SC 44.21 with a channel count and an
            // availability flag that disagree. The 1-channel SC 44.11 entry sets the same pair in
            // the same order.
            SC_44_21.clockOptions.IsExternalInputAvailable = false;

            // Both SC 44 entries are added unconditionally. Neither ShowClocks nor
            // Development_Mode_Active affects them.
            HM_SC_List.Add(SC_44_11);
            // SC 44.21 follows SC 44.11, so the pair sits in ascending channel count directly
            // after the EA 46.22 weekly entry and before any SC 88 entry. These two Add calls are
            // outside every flag check, so the SC 44 entries stay in HM_SC_List even in
            // development mode, when the SC 88 and SC 98 groups move to HM_Development_List. Their
            // ids, 15 and 16, are higher than the SC 88 ids 7 to 10, yet they come first in the
            // list. List position and OEM_ClockID therefore do not follow each other.
            HM_SC_List.Add(SC_44_21);
            #endregion SC4841

            #region SC8810

            // The lists are generated from 4 channels down to 1. Each is passed only to the SC 88
            // call with the matching channel count.
            List<ClockChannelFunctions> ClockChannelFunctions_4_KMZ = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions(4);
            // The 3-channel list feeds only SC 88.30, the one SC 88 channel count with no SC 44
            // counterpart. All four lists, and all four SC 88 entries, are created before the flag
            // check below. They are therefore generated even when ShowClocks is false and
            // development mode is off, in which case none of the SC 88 entries reaches either
            // list.
            List<ClockChannelFunctions> ClockChannelFunctions_3_KMZ = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions(3);
            // This call repeats the argument 2 already used for ChannelFunctions_2_Channel, but
            // its result is held in its own variable and passed only to SC 88.20. Because the SC
            // 44 and SC 88 groups read from separate variables, the argument or source of one
            // group's list can be changed without editing the other group's GenerateSC8840 call.
            List<ClockChannelFunctions> ClockChannelFunctions_2_KMZ = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions(2);
            // Same argument as ChannelFunctions_1_Channel for SC 44.11, again kept in its own
            // variable. It is generated last but used first, by SC 88.10 with channel count 1 and
            // clock id 7. The pairing of list and call goes by the variable name, so reordering
            // these four generator lines changes neither the entries nor their list order.
            List<ClockChannelFunctions> ClockChannelFunctions_1_KMZ = ChannelFunctionGenerator.GenerateSC88ClockChannelFunctions(1);

            // SC 88 models take SC clock ids 7 to 10, ascending with the channel count (1 channel
            // → 7, 4 channels → 10).
            ClockSettings SC_88_10 = GenerateSC8840("SC 88.10 pro4", 1, ClockChannelFunctions_1_KMZ
                                                    , BLEProductDefines.en_oem_id.miderel_velrevia
                                                    , 7);

            // 2 channels with the 2-channel list, id 8.
            ClockSettings SC_88_20 = GenerateSC8840("SC 88.20 pro4", 2, ClockChannelFunctions_2_KMZ, BLEProductDefines.en_oem_id.miderel_velrevia, 8);
            // 3 channels with the 3-channel list, id 9.
            ClockSettings SC_88_30 = GenerateSC8840("SC 88.30 pro4", 3, ClockChannelFunctions_3_KMZ, BLEProductDefines.en_oem_id.miderel_velrevia, 9);
            // 4 channels with the 4-channel list, id 10.
            ClockSettings SC_88_40 = GenerateSC8840("SC 88.40 pro4", 4, ClockChannelFunctions_4_KMZ, BLEProductDefines.en_oem_id.miderel_velrevia, 10);

            // Development mode wins over ShowClocks. With the current flags (ShowClocks true,
            // development false) all four go to HM_SC_List.
            if (ShowClocks && !Development_Mode_Active)
            {
                // The Add order gives ascending channel count in the list.
                HM_SC_List.Add(SC_88_10);
                // SC 88.20, with 2 channels and clock id 8, follows SC 88.10. All four Adds sit
                // inside this one branch, so the SC 88 group is added to HM_SC_List as a whole or
                // not at all. No flag shows a single SC 88 model on its own.
                HM_SC_List.Add(SC_88_20);
                // SC 88.30, 3 channels, clock id 9. Within this block, list position and clock id
                // rise together: the first entry has id 7 and each later one adds 1, so the third
                // entry carries 7 + 2 = 9.
                HM_SC_List.Add(SC_88_30);
                // SC 88.40, with 4 channels and id 10, closes the group; the next entry added to
                // HM_SC_List is the astro SC 28.13. When this branch is skipped, HM_SC_List goes
                // straight from SC 44.21 to SC 28.13.
                HM_SC_List.Add(SC_88_40);
            }
            else if(Development_Mode_Active == true)
            {
                // The development list receives the same four objects, in the same order.
                HM_Development_List.Add(SC_88_10);
                // The else-if is tested only after the first condition fails, so this branch runs
                // whenever Development_Mode_Active is true, whatever ShowClocks holds. With
                // ShowClocks false and development mode off, neither branch runs and the four
                // entries built above are dropped. The two branches exclude each other, so each
                // object goes to at most one of the two lists and never to both.
                HM_Development_List.Add(SC_88_20);
                // SC 88.20 comes second here, as it does in HM_SC_List, so the SC 88 entries keep
                // their relative order whichever list receives them. In development mode they are
                // the first entries this method adds to HM_Development_List, ahead of the SC 98
                // and RC 26.14 entries.
                HM_Development_List.Add(SC_88_30);
                // SC 88.40 is the last SC 88 entry in the development list. The astro SC 28.13
                // that follows is always added to HM_SC_List, so in development mode the regular
                // list has no SC 88 entries between SC 44.21 and SC 28.13.
                HM_Development_List.Add(SC_88_40);
            }

            #endregion SC8810

            #region EA_2611_Pro4_Sonderschaltuhr
            // Astro 1-channel SC model with SC clock id 2. It is the first astro entry in the
            // list.
            ClockSettings HM_SC_2813_pro4 = new ClockSettings()
            {
                ClockName = "SC 28.13 pro4 // 172 413 pro4",
                Channels = 1,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                        en_SummerTimes.USA,
                        en_SummerTimes.Australia,
                    },
                    DisplayAvailabe = true,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    clockLanguages = new List<ClockLanguages.en_Languages>()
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
                        ClockLanguages.en_Languages.Svenska,
                    },
                },

                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.EXTRA
                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.SC,
                    OEM_ClockID = 2

                },
            };

            // This entry follows the SC 88 block, so the SC 88 models sit between the weekly and
            // astro SC entries.
            HM_SC_List.Add(HM_SC_2813_pro4);
            #endregion EA_2611_Pro4_Sonderschaltuhr

            #region SC 28.23 II

            // Two-channel twin of the astro entry above, with SC clock id 3. Its settings match
            // apart from Channels and the id.
            ClockSettings HM_SC_2823_II_pro4 = new ClockSettings()
            {
                ClockName = "SC 28.23 pro4 // 172 423 pro4",
                Channels = 2,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                        en_SummerTimes.USA,
                        en_SummerTimes.Australia,
                    },
                    DisplayAvailabe = true,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    clockLanguages = new List<ClockLanguages.en_Languages>()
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
                        ClockLanguages.en_Languages.Svenska,
                    },
                },

                clockFunctions = new ClockFunctions()
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.EXTRA
                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.SC,
                    OEM_ClockID = 3
                },
            };

            // Added right after the 1-channel astro model.
            HM_SC_List.Add(HM_SC_2823_II_pro4);


            #endregion SC 28.23 II

            #region EA_16.11_Pro4_Astro

            // With Clock_InDevelopment false, the whole entry below is skipped, including its
            // object construction.
            if (Clock_InDevelopment)
            {
                // SC clock id 6 is reserved by this entry. It is not reused by any entry shown
                // here.
                ClockSettings EA_16_11_PRO4 = new ClockSettings()
                {
                    ClockName = "173 113 pro4",
                    Channels = 1,
                    MaxSWTs = 100,

                    clockOptions = new ClockOptions()
                    {
                        summerTimes = new List<en_SummerTimes>()
                        {
                            en_SummerTimes.None,
                            en_SummerTimes.Europe,
                            en_SummerTimes.USA,
                            en_SummerTimes.Australia,
                        },
                        DisplayAvailabe = true,

                        posMethods = new List<ClockPosMethods.en_PosMethods>()
                        {
                            ClockPosMethods.en_PosMethods.CountryAndZip,
                            ClockPosMethods.en_PosMethods.Coordinates_GPS,
                            ClockPosMethods.en_PosMethods.Coordinates_Manuell,

                        },

                        clockLanguages = new List<ClockLanguages.en_Languages>()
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
                            ClockLanguages.en_Languages.Svenska,
                        },
                    },

                    clockFunctions = new ClockFunctions()
                    {
                        ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                        Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                        {
                            ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS

                        },
                        Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                        {
                            ClockFunctions.en_Available_Schalttypen.STANDARD,
                            ClockFunctions.en_Available_Schalttypen.ASTRO,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT,
                            ClockFunctions.en_Available_Schalttypen.EXTRA
                        }
                    },

                    transferTechnology = new TransferTechnology()
                    {
                        Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                        OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                        OEM_ClockType = BLEProductDefines.en_Clock_type.SC,
                        OEM_ClockID = 6

                    },
                };

                // When enabled, this entry goes to HM_SC_List and not to the development list,
                // whatever Development_Mode_Active holds.
                HM_SC_List.Add(EA_16_11_PRO4);
            }

            #endregion EA_16.11_Pro4_Astro

            #region EA_1611_pro4_Astro

            // Astro role of the EA 16.11 hybrid. It shares OEM_ClockID 2 with the weekly and
            // climate EA 16.11 entries and differs from the weekly one only by
            // OEM_Hybrid_ClockType 1. Random switching is off here, while the weekly hybrids turn
            // it on.
            ClockSettings HM_EA_1611_pro4_Astro = new ClockSettings()
            {
                ClockName = "EA 16.11 pro4 [SC Astro]",
                Channels = 1,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsRandomAvailable = false,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 1,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // The external-input setup is identical to the weekly role: the button
                            // offers Toggle or StairwayTimer, the switch only Toggle.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                                ExternalInputClass.en_InputFunction.StairwayTimer,
                            }
                        },

                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                    },
                },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,

                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.EXTRA
                    },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // The device-type list is the same as the weekly EA 16.11 entry:
                            // Blind, Temperature and Hyrostat, with no Gate.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind, 
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature, 
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat, 
                        },


                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 2,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                    OEM_Hybrid_ClockType = 1,
                },
            };

            // The astro hybrid entries follow the astro SC entries, in order 16.11, 36.22, 46.22,
            // the same order as the weekly hybrids.
            HM_SC_List.Add(HM_EA_1611_pro4_Astro);


            #endregion EA_1611_pro4_Astro

            #region EA_3622_pro4_Astro

            // Astro role of the EA 36.22 hybrid, with id 0 and role pair Blind/1.
            ClockSettings HM_EA_3622_pro4_Astro = new ClockSettings()
            {
                ClockName = "EA 36.22 pro4 [SC Astro]",
                Channels = 2,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsRandomAvailable = false,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExtInput_Ch2 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // The button/switch function split is the same as on the other EA
                            // hybrids.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                                ExternalInputClass.en_InputFunction.StairwayTimer,
                            }
                        },

                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                    },
                },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,

                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.EXTRA
                    },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // Blind and Gate only, as on the weekly EA 36.22.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind, 
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate, 

                        },


                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 0,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                    OEM_Hybrid_ClockType = 1,
                },
            };

            // Added after the EA 16.11 astro entry.
            HM_SC_List.Add(HM_EA_3622_pro4_Astro);
            #endregion EA_3622_pro4_Astro

            #region EA_4622_pro4_Astro

            // Astro role of the EA 46.22 hybrid, with id 1 and role pair Blind/1. Together with
            // the Blind/0 weekly entry, this gives two entries under id 1 that differ only by
            // OEM_Hybrid_ClockType.
            ClockSettings HM_EA_4622_pro4_Astro = new ClockSettings()
            {
                ClockName = "EA 46.22 pro4 [SC Astro]",
                Channels = 2,
                MaxSWTs = 100,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsRandomAvailable = false,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExtInput_Ch2 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // The button/switch function split is the same as on the other EA
                            // hybrids.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                                ExternalInputClass.en_InputFunction.StairwayTimer,
                            }
                        },

                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                    },
                },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,

                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.EXTRA
                    },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // All four device types, as on every EA 46.22 entry.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate,

                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,

                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,

                        },


                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 1,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
                    OEM_Hybrid_ClockType = 1,
                },
            };

            // Closes the astro hybrid group. The SC 98 entries follow.
            HM_SC_List.Add(HM_EA_4622_pro4_Astro);
            #endregion EA_4622_pro4_Astro

            #region SC98

            // Built from 4 channels down to 1. Each list goes only to the SC 98 call with the same
            // channel count.
            List<ClockChannelFunctions> SC98ClockChannelFunctions_4 = ChannelFunctionGenerator.GenerateSC98ClockChannelFunctions(4);
            // The 3-channel SC 98 list feeds only SC 98.30, with id 13. These lists come from
            // GenerateSC98ClockChannelFunctions, not from the GenerateSC88ClockChannelFunctions
            // used for SC 44 and SC 88, so each SC 98 entry is built only from SC 98 lists. As in
            // the SC 88 block, all four lists and entries are created before the Show_SC98 check,
            // even when none of them is added.
            List<ClockChannelFunctions> SC98ClockChannelFunctions_3 = ChannelFunctionGenerator.GenerateSC98ClockChannelFunctions(3);
            // The 2-channel SC 98 list is passed to SC 98.20, with id 12. The lists are generated
            // in descending channel order but consumed in ascending order below. Each list reaches
            // the right call through its name suffix, which must match that call's channel
            // argument, and not through the order of these lines.
            List<ClockChannelFunctions> SC98ClockChannelFunctions_2 = ChannelFunctionGenerator.GenerateSC98ClockChannelFunctions(2);
            // The 1-channel SC 98 list is used by SC 98.10, which has id 11, the lowest SC 98 id.
            // The SC clock ids run on without a gap from SC 88 into SC 98: SC 88.40 has 10 and SC
            // 98.10 has 11. The SC 44 ids 15 and 16 follow on from SC 98.40 at 14.
            List<ClockChannelFunctions> SC98ClockChannelFunctions_1 = ChannelFunctionGenerator.GenerateSC98ClockChannelFunctions(1);

            // The SC 98 ids run from 11 to 14 in the order of the channel argument (1 to 4). The
            // byte casts keep these calls in the form the SC 98 generator takes.
            ClockSettings SC98_4Ch_KMZ = GenerateSC98pro4("SC 98.10 pro4", 1, SC98ClockChannelFunctions_1, BLEProductDefines.en_oem_id.miderel_velrevia, (byte)11);
            // 2 channels with the 2-channel list, id 12.
            ClockSettings SC98_8Ch_KMZ = GenerateSC98pro4("SC 98.20 pro4", 2, SC98ClockChannelFunctions_2, BLEProductDefines.en_oem_id.miderel_velrevia, (byte)12);
            // 3 channels with the 3-channel list, id 13.
            ClockSettings SC98_12Ch_KMZ = GenerateSC98pro4("SC 98.30 pro4", 3, SC98ClockChannelFunctions_3, BLEProductDefines.en_oem_id.miderel_velrevia, (byte)13);
            // 4 channels with the 4-channel list, id 14.
            ClockSettings SC98_16Ch_KMZ = GenerateSC98pro4("SC 98.40 pro4", 4, SC98ClockChannelFunctions_4, BLEProductDefines.en_oem_id.miderel_velrevia, (byte)14);

            // Development mode takes priority over Show_SC98. With the current flags all four go
            // to HM_SC_List.
            if (Show_SC98 && !Development_Mode_Active)
            {
                // Added in ascending channel count, after all astro entries.
                HM_SC_List.Add(SC98_4Ch_KMZ);
                // SC98_8Ch_KMZ holds SC 98.20, with 2 channels and id 12. The numbers in these
                // four variable names are not the channel counts: SC98_4Ch_KMZ holds the 1-channel
                // entry and SC98_16Ch_KMZ the 4-channel one. When editing, go by the ClockName and
                // channel argument of each GenerateSC98pro4 call, not by the variable name.
                HM_SC_List.Add(SC98_8Ch_KMZ);
                // SC 98.30, with 3 channels and id 13, is held in SC98_12Ch_KMZ. As in the SC 88
                // block, all four Adds sit in one branch, so Show_SC98 shows or hides the SC 98
                // group as a unit.
                HM_SC_List.Add(SC98_12Ch_KMZ);
                // SC 98.40, with 4 channels and id 14, closes the SC 98 group in HM_SC_List. The
                // EA 36.22 RC entry is added next, so the SC 98 models sit between the astro
                // hybrid entries and the RC hybrid entries.
                HM_SC_List.Add(SC98_16Ch_KMZ);
            }
            else if(Development_Mode_Active == true)
            {
                // The development list receives the same four objects, in the same order.
                HM_Development_List.Add(SC98_4Ch_KMZ);
                // As in the SC 88 block, this branch is reached whenever development mode is on,
                // even with Show_SC98 false. With Show_SC98 false and development mode off, no
                // branch runs, and the four SC 98 entries are built but added to neither list. The
                // four variables added here are the same ones the first branch would have added to
                // HM_SC_List.
                HM_Development_List.Add(SC98_8Ch_KMZ);
                // SC 98.30 comes after SC 98.20, keeping ascending channel count in the
                // development list too. In development mode the SC 98 entries follow the four SC
                // 88 entries there, because the SC 88 block runs earlier in the method.
                HM_Development_List.Add(SC98_12Ch_KMZ);
                // SC 98.40 is the last SC 98 entry in the development list. In development mode,
                // RC 26.14 pro4 and then RC 26.14 easy are appended after it later in the method.
                // The EA RC hybrids, the climate entries and the NFC easy entries added in between
                // still go to HM_SC_List.
                HM_Development_List.Add(SC98_16Ch_KMZ);
            }

            #endregion SC98

            #region RC214_Page3

            // Shutter (RC) role of the EA 36.22 hybrid, with id 0 and role pair Gate/0. Only 14
            // switching times are allowed here, against 100 for the weekly and astro roles.
            ClockSettings HM_RC_214_Page3 = new ClockSettings()
            {
                ClockName = "EA 36.22 pro4 [RC]",
                Channels = 2,
                MaxSWTs = 14,

                clockOptions = new ClockOptions()
                {
                    summerTimes = new List<en_SummerTimes>()
                    {
                        en_SummerTimes.None,
                        en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,
                    IsRandomAvailable = true,

                    posMethods = new List<ClockPosMethods.en_PosMethods>()
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell,
                    },

                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>() { },

                    IsAstroBlockingAvailable = true,
                    IsAbfahrdauerAvailable = true,
                    IsRueckfahrImpulsAvailable = true,

                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = false,

                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,

                    ExtInput_Ch1 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExtInput_Ch2 = new ExtInputChannel()
                    {
                        ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = ExternalInputClass.en_InputMode.Button,
                        
                        StairwayOffWarning = false,
                        TimerTime = 1,
                    },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {
                        new ExternalInputDefinition()
                        {
                            // Unlike the weekly and astro roles, the button offers only Toggle.
                            // Together with IsStairwayOffWarningAvailable false, this gives no
                            // stairway function in this role.
                            InputMode = ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },

                        new ExternalInputDefinition()
                        {
                            InputMode = ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {
                                ExternalInputClass.en_InputFunction.Toggle,
                            }
                        },
                    },

                    AvailableOutputModes = new List<RCOutputModeClass.en_OutputModes>()
                    {
                        RCOutputModeClass.en_OutputModes.Rollladen,
                        RCOutputModeClass.en_OutputModes.Jalousie,
                    },
                    SperrzeitMorgens = 240,
                    SperrzeitAbends = 1320,
                    DisplayBeleuchtungTime = 60,
                },

                clockFunctions = new ClockFunctions()
                {
                    IsRemoteAvailable = true,

                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.SHUTTER,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                    {
                        ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                        ClockFunctions.en_Available_Schaltfunktionen.ASTRO_IMPULS,

                    },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                    {
                        ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.OFF
                    },
                    IsRCClock = true,

                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
                    {
                        new HybridClockTypesClass()
                        {
                            // Blind and Gate, matching the other EA 36.22 entries.
                            // OEM_Hybrid_DeviceType below is Gate, while the weekly and astro
                            // roles use Blind.
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind, 
                            ListOfHybridTypes = new List<int>()
                            {
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
                                (int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
                            }
                        },

                        new HybridClockTypesClass()
                        {
                            DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate, 
                        },
                    }
                },

                transferTechnology = new TransferTechnology()
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
                    OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
                    OEM_ClockID = 0,

                    OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate,
                    OEM_Hybrid_ClockType = 0
                }
            };

            // Added after the SC 98 block, as the first of the two RC entries.
            HM_SC_List.Add(HM_RC_214_Page3);

			#endregion RC214_Page3

			#region Hybriduhr EA 46.22

			// Shutter (RC) role of the EA 46.22 hybrid, with id 1 and role pair Gate/0. Its
			// options copy the EA 36.22 RC entry except Channels, the id, and the longer
			// device-type list.
			ClockSettings HM_EA_4622_RC = new ClockSettings()
			{
				ClockName = "EA 46.22 pro4 [RC]",
				Channels = 2,
				MaxSWTs = 14,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},
					DisplayAvailabe = false,
					IsRandomAvailable = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					IsLanguageAvailable = false,
					clockLanguages = new List<ClockLanguages.en_Languages>() { },

					IsAstroBlockingAvailable = true,
					IsAbfahrdauerAvailable = true,
					IsRueckfahrImpulsAvailable = true,

					IsExternalInputAvailable = true,
					IsStairwayOffWarningAvailable = false,

					IsExtInputFunctionVisible = true,
					IsExtInputDeactivatable = false,
					ExtInputChannelCount = 2,

					ExtInput_Ch1 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExtInput_Ch2 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExternalInputDefinitions = new List<ExternalInputDefinition>()
					{
						new ExternalInputDefinition()
						{
							// Toggle only, for both button and switch, as on the EA 36.22 RC
							// entry.
							InputMode = ExternalInputClass.en_InputMode.Button,
							AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
							{
								ExternalInputClass.en_InputFunction.Toggle,
							}
						},

						new ExternalInputDefinition()
						{
							InputMode = ExternalInputClass.en_InputMode.Switch,
							AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
							{
								ExternalInputClass.en_InputFunction.Toggle,
							}
						},
					},

					AvailableOutputModes = new List<RCOutputModeClass.en_OutputModes>()
					{
						RCOutputModeClass.en_OutputModes.Rollladen,
						RCOutputModeClass.en_OutputModes.Jalousie,
					},
					SperrzeitMorgens = 240,
					SperrzeitAbends = 1320,
					DisplayBeleuchtungTime = 60,
				},

				clockFunctions = new ClockFunctions()
				{
					IsRemoteAvailable = true,

					ClockFunctionType = ClockFunctions.en_ClockfunctionType.SHUTTER,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.ASTRO_IMPULS,

					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.ASTRO,
						ClockFunctions.en_Available_Schalttypen.OFF
					},
					IsRCClock = true,

					Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
					{
						new HybridClockTypesClass()
						{
							// All four device types, as on every EA 46.22 entry.
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
							ListOfHybridTypes = new List<int>()
							{
								(int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
								(int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
							}
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate,
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,
						},


					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
					OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
					OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
					OEM_ClockID = 1,

					OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate,
					OEM_Hybrid_ClockType = 0
				}
			};

			// Added right after the EA 36.22 RC entry.
			HM_SC_List.Add(HM_EA_4622_RC);

			#endregion Hybriduhr EA 46.22

			#region RC2614_pro4

			// This entry is always built, but whether it is added depends on the flags below. It
			// is identified through a model enum instead of the numeric ids used by the SC and
			// hybrid entries.
			ClockSettings RC_26_14_pro4 = GenerateRC214Pro4("RC 26.14 pro4", 2, BLEProductDefines.en_MiderelVelrevia_Rolladencomputer.RC26_14_pro4);
			// Development mode takes priority over Show_RC26. With both flags false, as now, this
			// entry ends up in neither list.
			if (Show_RC26 && !Development_Mode_Active)
			{
				// When shown, it is added after the EA RC hybrids.
				HM_SC_List.Add(RC_26_14_pro4);
			}
			else if (Development_Mode_Active == true)
			{
				// Reached only in development mode, whatever Show_RC26 holds.
				HM_Development_List.Add(RC_26_14_pro4);
			}

			#endregion RC2614_pro4

			// All four climate entries depend on this flag. With it false, the EA 16.11 and EA
			// 46.22 climate roles disappear from HM_SC_List.
			if (Klima_Clocks_Active)
			{
			#region Hybriduhr EA_1611_PRO4_Klimaschaltuhr_Temp

			// Temperature climate role of the EA 16.11, with id 2 and role pair Temperature/4. It
			// allows 28 switching times and defines no position methods or languages.
			ClockSettings HM_EA_1611_PRO4_Klimaschaltuhr = new ClockSettings()
			{
				ClockName = "EA 16.11 pro4 [Klima] Temperature",
				Channels = 1,
				MaxSWTs = 28,

				clockOptions = new ClockOptions()
				{
					DisplayAvailabe = false,                   

					IsLanguageAvailable = false,

					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},					

					IsExternalInputAvailable = true,
					IsStairwayOffWarningAvailable = false,

					IsExtInputFunctionVisible = true,
					IsExtInputDeactivatable = false,
					ExtInputChannelCount = 1,

					ExtInput_Ch1 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExternalInputDefinitions = new List<ExternalInputDefinition>()
					{
						new ExternalInputDefinition()
						{
							// Only one definition is given, for Button mode, and it offers only
							// Timer. No Switch-mode definition exists for the climate roles.
							InputMode = ExternalInputClass.en_InputMode.Button,
							AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
							{
								ExternalInputClass.en_InputFunction.Timer,
							}
						},
					},
				},

				clockFunctions = new ClockFunctions()
				{
					IsRemoteAvailable = true,

					ClockFunctionType = ClockFunctions.en_ClockfunctionType.CLIMATE_TS,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,

					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.OFF
					},
					IsRCClock = false,
					Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
					{
						new HybridClockTypesClass()
						{
							// Blind, Temperature and Hyrostat with no Gate, matching the other EA
							// 16.11 entries.
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
							ListOfHybridTypes = new List<int>()
							{
								(int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
								(int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
							}
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,

						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,

						},

					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
					OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
					OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
					OEM_ClockID = 2,

					OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,
					OEM_Hybrid_ClockType = 4
				}
			};

			// The climate entries are added temperature first and then hygrostat, each as 16.11
			// followed by 46.22.
			HM_SC_List.Add(HM_EA_1611_PRO4_Klimaschaltuhr);

			#endregion Hybriduhr EA_1611_PRO4_Klimaschaltuhr_Temp

			#region Hybriduhr EA_4622_PRO4_Klimaschaltuhr_Temp

			// Temperature climate role of the EA 46.22, with id 1 and role pair Temperature/4.
			// Channels 2 goes with the two ExtInput channels set below.
			ClockSettings HM_EA_4622_PRO4_Klimaschaltuhr = new ClockSettings()
			{
				ClockName = "EA 46.22 pro4 [Klima] Temperature",
				Channels = 2,
				MaxSWTs = 28,

				clockOptions = new ClockOptions()
				{
					DisplayAvailabe = false,
					IsLanguageAvailable = false,

					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},
					IsExternalInputAvailable = true,
					IsStairwayOffWarningAvailable = false,

					IsExtInputFunctionVisible = true,
					IsExtInputDeactivatable = false,
					ExtInputChannelCount = 2,

					ExtInput_Ch1 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExtInput_Ch2 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExternalInputDefinitions = new List<ExternalInputDefinition>()
					{
						new ExternalInputDefinition()
						{
							// Button mode with Timer only, as on the 1-channel temperature entry.
							InputMode = ExternalInputClass.en_InputMode.Button,
							AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
							{
								ExternalInputClass.en_InputFunction.Timer,
							}
						},
					},
				},

				clockFunctions = new ClockFunctions()
				{
					IsRemoteAvailable = true,

					ClockFunctionType = ClockFunctions.en_ClockfunctionType.CLIMATE_TS,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,

					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.OFF
					},
					IsRCClock = false,

					Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
					{
						new HybridClockTypesClass()
						{
							// All four device types, matching the other EA 46.22 entries.
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
							ListOfHybridTypes = new List<int>()
							{
								(int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
								(int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
							}
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate,

						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,

						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,

						},

					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
					OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
					OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
					OEM_ClockID = 1,

					OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,
					OEM_Hybrid_ClockType = 4
				}
			};

			// Added right after the EA 16.11 temperature entry.
			HM_SC_List.Add(HM_EA_4622_PRO4_Klimaschaltuhr);

			#endregion Hybriduhr EA_4622_PRO4_Klimaschaltuhr_Temp

			#region Hybriduhr EA_1611_PRO4_Klimaschaltuhr_Hygro

			// Hygrostat climate role of the EA 16.11, with id 2 and role pair Hyrostat/5. It
			// differs from the temperature role only by the function type CLIMATE_HS and by that
			// role pair.
			ClockSettings HM_EA_1611_PRO4_Klimaschaltuhr_Hygro = new ClockSettings()
			{
				ClockName = "EA 16.11 pro4 [Klima] Hygrostat",
				Channels = 1,
				MaxSWTs = 28,

				clockOptions = new ClockOptions()
				{
					DisplayAvailabe = false,                   

					IsLanguageAvailable = false,

					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},					

					IsExternalInputAvailable = true,
					IsStairwayOffWarningAvailable = false,

					IsExtInputFunctionVisible = true,
					IsExtInputDeactivatable = false,
					ExtInputChannelCount = 1,

					ExtInput_Ch1 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExternalInputDefinitions = new List<ExternalInputDefinition>()
					{
						new ExternalInputDefinition()
						{
							// Button mode with Timer only, as in the temperature role.
							InputMode = ExternalInputClass.en_InputMode.Button,
							AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
							{
								ExternalInputClass.en_InputFunction.Timer,
							}
						},
					},
				},

				clockFunctions = new ClockFunctions()
				{
					IsRemoteAvailable = true,

					ClockFunctionType = ClockFunctions.en_ClockfunctionType.CLIMATE_HS,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,

					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.OFF
					},
					IsRCClock = false,

					Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
					{
						new HybridClockTypesClass()
						{
							// Blind, Temperature and Hyrostat, matching the other EA 16.11
							// entries.
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
							ListOfHybridTypes = new List<int>()
							{
								(int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
								(int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
							}
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,

						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,

						},

					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
					OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
					OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
					OEM_ClockID = 2,

					OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,
					OEM_Hybrid_ClockType = 5
				}
			};

			// Added after both temperature entries.
			HM_SC_List.Add(HM_EA_1611_PRO4_Klimaschaltuhr_Hygro);

			#endregion Hybriduhr EA_1611_PRO4_Klimaschaltuhr_Hygro

			#region Hybriduhr EA_4622_PRO4_Klimaschaltuhr_Hygro

			// Hygrostat climate role of the EA 46.22, with id 1 and role pair Hyrostat/5.
			ClockSettings HM_EA_4622_PRO4_Klimaschaltuhr_Hygro = new ClockSettings()
			{
				ClockName = "EA 46.22 pro4 [Klima] Hygrostat",
				Channels = 2,
				MaxSWTs = 28,

				clockOptions = new ClockOptions()
				{
					DisplayAvailabe = false,
					IsLanguageAvailable = false,

					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},
					IsExternalInputAvailable = true,
					IsStairwayOffWarningAvailable = false,

					IsExtInputFunctionVisible = true,
					IsExtInputDeactivatable = false,
					ExtInputChannelCount = 2,

					ExtInput_Ch1 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExtInput_Ch2 = new ExtInputChannel()
					{
						ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle,
						ExternalInputMode = ExternalInputClass.en_InputMode.Button,

						StairwayOffWarning = false,
						TimerTime = 1,
					},

					ExternalInputDefinitions = new List<ExternalInputDefinition>()
					{
						new ExternalInputDefinition()
						{
							// Button mode with Timer only, as in the other climate roles.
							InputMode = ExternalInputClass.en_InputMode.Button,
							AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
							{
								ExternalInputClass.en_InputFunction.Timer,
							}
						},
					},
				},

				clockFunctions = new ClockFunctions()
				{
					IsRemoteAvailable = true,

					ClockFunctionType = ClockFunctions.en_ClockfunctionType.CLIMATE_HS,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,

					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.OFF
					},
					IsRCClock = false,

					Available_HybridDeviceTypes = new List<HybridClockTypesClass>()
					{
						new HybridClockTypesClass()
						{
							// All four device types, matching the other EA 46.22 entries.
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Blind,
							ListOfHybridTypes = new List<int>()
							{
								(int)BLEProductDefines.en_Hybrid_ClockTypes.RollladenJalousie,
								(int)BLEProductDefines.en_Hybrid_ClockTypes.Rollladen
							}
						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Gate,

						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Temperature,

						},

						new HybridClockTypesClass()
						{
							DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,

						},

					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
					OEM_ID = BLEProductDefines.en_oem_id.miderel_velrevia,
					OEM_ClockType = BLEProductDefines.en_Clock_type.Hybrid,
					OEM_ClockID = 1,

					OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Hyrostat,
					OEM_Hybrid_ClockType = 5
				}
			};

			// This is the last entry inside the climate flag block.
			HM_SC_List.Add(HM_EA_4622_PRO4_Klimaschaltuhr_Hygro);

			#endregion Hybriduhr EA_4622_PRO4_Klimaschaltuhr_Hygro
			}
			#endregion Clock_Definitions

			#region Easy Clocks

			#region SC1810

			#region SC181050

			// NFC model. It carries no OEM ids; the NFC_Password enum value set below is what this
			// entry is given instead. It allows 56 switching times, against 100 for the Bluetooth
			// LE weekly models.
			ClockSettings HM_SC_1810_easy = new ClockSettings()
			{
				ClockName = "SC 18.10 easy // 170 410 easy",
				Channels = 1,

				MaxSWTs = 56,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
						en_SummerTimes.USA,
						en_SummerTimes.Australia,
					},
					DisplayAvailabe = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					clockLanguages = new List<ClockLanguages.en_Languages>()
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
						ClockLanguages.en_Languages.Svenska,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
						ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.PERMANENT,
						ClockFunctions.en_Available_Schalttypen.ZUSATZ,
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
				},

			};

			// The easy models are added after every Bluetooth LE entry.
			HM_SC_List.Add(HM_SC_1810_easy);
			#endregion SC181050

			#region SC181010

			// Two-channel twin of the entry above. It must carry its own NFC password value and
			// not the 1-channel one.
			ClockSettings HM_SC_1810_10_easy = new ClockSettings()
			{
				ClockName = "SC 18.20 easy // 170 420 easy",
				Channels = 2,

				MaxSWTs = 56,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
						en_SummerTimes.USA,
						en_SummerTimes.Australia,
					},
					DisplayAvailabe = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					clockLanguages = new List<ClockLanguages.en_Languages>()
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
						ClockLanguages.en_Languages.Svenska,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
						ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.PERMANENT,
						ClockFunctions.en_Available_Schalttypen.ZUSATZ,
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
				},
			};

			// Added right after the 1-channel weekly easy model.
			HM_SC_List.Add(HM_SC_1810_10_easy);
			#endregion SC181010

			#endregion SC1810

			#region SC173110

			// Weekly NFC model with the same options as SC 18.10 easy. Only the name and the NFC
			// password differ.
			ClockSettings HM_SC_173110_easy = new ClockSettings()
			{
				ClockName = "173 110 easy",
				Channels = 1,

				MaxSWTs = 56,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
						en_SummerTimes.USA,
						en_SummerTimes.Australia,
					},
					DisplayAvailabe = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					clockLanguages = new List<ClockLanguages.en_Languages>()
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
						ClockLanguages.en_Languages.Svenska,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
						ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.PERMANENT,
						ClockFunctions.en_Available_Schalttypen.ZUSATZ,
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC173110_password
				},
			};

			// Closes the weekly easy group. The astro easy models follow.
			HM_SC_List.Add(HM_SC_173110_easy);

			#endregion SC173110

			#region SC181310

			// is1813Easy is set only here and on the twilight model below, the two entries with
			// the smallest switching-time limits (4 and 2). It offers the ASTRO switching type and
			// no other, and only European summer-time rules.
			ClockSettings HM_SC_181310_easy = new ClockSettings()
			{
				ClockName = "SC 18 13 easy // 170 413 easy",
				is1813Easy = true,
				Channels = 1,
				MaxSWTs = 4,
				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},
					DisplayAvailabe = true,
					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					IsLanguageAvailable = false,
					clockLanguages = new List<ClockLanguages.en_Languages>()
					{
						ClockLanguages.en_Languages.Englisch,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.ASTRO,
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC1813_password
				}
			};

			// Added first among the astro easy entries.
			HM_SC_List.Add(HM_SC_181310_easy);

			#endregion SC181310

			#region SC181440
			// Astro NFC model. Apart from its 56-time limit and the NFC transfer, its options
			// match the Bluetooth LE astro SC entries.
			ClockSettings HM_SC_181440_easy = new ClockSettings()
			{
				ClockName = "SC 18.14 easy // 170 414 easy",
				Channels = 1,

				MaxSWTs = 56,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
						en_SummerTimes.USA,
						en_SummerTimes.Australia,
					},
					DisplayAvailabe = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					clockLanguages = new List<ClockLanguages.en_Languages>()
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
						ClockLanguages.en_Languages.Svenska,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS

					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.ASTRO,
						ClockFunctions.en_Available_Schalttypen.PERMANENT,
						ClockFunctions.en_Available_Schalttypen.EXTRA
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
				},

			};

			// Added after SC 18.13 easy.
			HM_SC_List.Add(HM_SC_181440_easy);
			#endregion SC181440

			#region SC181240

			// Two-channel astro NFC model. Its settings match SC 18.14 easy except Channels and
			// the NFC password.
			ClockSettings HM_SC_17324_easy = new ClockSettings()
			{
				ClockName = "SC 18.24 easy // 170 424 easy",

				Channels = 2,

				MaxSWTs = 56,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
						en_SummerTimes.USA,
						en_SummerTimes.Australia,
					},
					DisplayAvailabe = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					clockLanguages = new List<ClockLanguages.en_Languages>()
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
						ClockLanguages.en_Languages.Svenska,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.ASTRO,
						ClockFunctions.en_Available_Schalttypen.PERMANENT,
						ClockFunctions.en_Available_Schalttypen.EXTRA
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC1824_password
				}
			};

			// Added right after the 1-channel astro easy model.
			HM_SC_List.Add(HM_SC_17324_easy);
			#endregion SC181240

			#region SC173110

			// Astro NFC model with the same options as SC 18.14 easy, under its own NFC password.
			ClockSettings HM_SC_easy_173113 = new ClockSettings()
			{
				ClockName = "173 113 easy",
				Channels = 1,

				MaxSWTs = 56,

				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
						en_SummerTimes.USA,
						en_SummerTimes.Australia,
					},
					DisplayAvailabe = true,

					posMethods = new List<ClockPosMethods.en_PosMethods>()
					{
						ClockPosMethods.en_PosMethods.CountryAndZip,
						ClockPosMethods.en_PosMethods.Coordinates_GPS,
						ClockPosMethods.en_PosMethods.Coordinates_Manuell,
					},

					clockLanguages = new List<ClockLanguages.en_Languages>()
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
						ClockLanguages.en_Languages.Svenska,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
						ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.STANDARD,
						ClockFunctions.en_Available_Schalttypen.ASTRO,
						ClockFunctions.en_Available_Schalttypen.PERMANENT,
						ClockFunctions.en_Available_Schalttypen.EXTRA
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.SC173113_password
				}
			};

			// The last astro easy entry.
			HM_SC_List.Add(HM_SC_easy_173113);
			#endregion SC173110

			#region SC9724

			// Twilight model with a limit of 2 switching times. It is the only entry with function
			// type DAEMMERUNG, and it sets no posMethods.
			ClockSettings HM_SC_9724_easy = new ClockSettings()
			{
				ClockName = "972 413 easy",
				is1813Easy = true,
				Channels = 1,
				MaxSWTs = 2,
				clockOptions = new ClockOptions()
				{
					summerTimes = new List<en_SummerTimes>()
					{
						en_SummerTimes.None,
						en_SummerTimes.Europe,
					},
					DisplayAvailabe = true,
					IsLanguageAvailable = false,

					clockLanguages = new List<ClockLanguages.en_Languages>()
					{
						ClockLanguages.en_Languages.Englisch,
					},
				},

				clockFunctions = new ClockFunctions()
				{
					ClockFunctionType = ClockFunctions.en_ClockfunctionType.DAEMMERUNG,
					Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
					{
						ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
					},
					Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
					{
						ClockFunctions.en_Available_Schalttypen.ASTRO,
					}
				},

				transferTechnology = new TransferTechnology()
				{
					Technology = TransferTechnology.en_Transfertechnology.NFC,
					NFC_Password = TransferTechnology.en_NFCPasswords.Daemmerung_972413_password
				}
			};

			// This is the last entry that is always added.
			HM_SC_List.Add(HM_SC_9724_easy);
			#endregion SC9724        

			#region EA_2622_RC214_Easy
			// This entry is always built. Whether it is added depends on the same Show_RC26 and
			// development flags as RC 26.14 pro4.
			ClockSettings RC_26_14_easy = GenerateRC26Easy("RC 26.14 easy", 2);
			// With both flags false, as now, this entry is added to neither list.
			if (Show_RC26 && !Development_Mode_Active)
			{
				// When shown, it becomes the last entry of HM_SC_List.
				HM_SC_List.Add(RC_26_14_easy);
			}
			else if (Development_Mode_Active == true)
			{
				// Reached only in development mode, where it is added after RC 26.14 pro4.
				HM_Development_List.Add(RC_26_14_easy);
			}
			#endregion EA_2622_RC214_Easy  
			#endregion Easy Clocks
		}
	}
}
