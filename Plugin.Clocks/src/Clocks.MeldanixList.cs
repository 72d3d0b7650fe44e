/*
 * Builds the catalogue of clock models for this maker group by appending sixteen ClockSettings
 * entries to MELDANIX_SC_List. Twelve are written out in full. The other four come from the
 * Bridarix generators, which are fed channel-function lists from ChannelFunctionGenerator through
 * the static import. Each written-out entry pairs its user options and switching lists with a
 * transferTechnology block. The seven Bluetooth LE entries are told apart by OEM_ID,
 * OEM_ClockType, OEM_ClockID and, on the pucks, the hybrid fields, while the five NFC entries set
 * only an NFC_Password value. Nothing here clears MELDANIX_SC_List first, so these entries land
 * after anything it already holds.
 */
using System.Collections.Generic;
using static Plugin.BLE_ProductDefines.BLEProductDefines;
using static Plugin.Clocks.ChannelFunctionGenerator;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        #region MELDANIX Clocks
        /// <summary>
        /// Fills MELDANIX_SC_List with every model of this maker. Weekly, astro and shutter entries
        /// are mixed in one list, so ClockFunctionType, not position, tells them apart.
        /// </summary>
        private static void Generate_Meldanix_List()
        {
            #region SC-M 11.35 BT
            // Entries on MELDANIX_SC88_BT are told apart by OEM_ClockID. The IDs are 0 for this
            // weekly 1-channel model, 1 for the weekly 2-channel model, 2 for the astro 1-channel
            // model and 3 for the astro 2-channel model.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 11.35 BT",
                Channels = 1,
                MaxSWTs = 100,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                    },
                    IsRandomAvailable = true
                },
                clockFunctions = new ClockFunctions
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
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.MELDANIX_SC88_BT,
                    OEM_ClockID = 0

                }
            });
            #endregion

            #region SC-M 12.35 BT
            // This is the weekly 2-channel twin of the entry above, and only ClockName, Channels
            // and OEM_ClockID differ between them. Each entry builds its own List instances in its
            // initializer. A change to one model's summer-time, position, language or function
            // list therefore does not reach its twin, and adding a feature to the whole weekly
            // SC-M BT family means editing both blocks. MaxSWTs stays at 100 here, the same as on
            // the 1-channel model, so the value does not grow with the channel count in this
            // family.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 12.35 BT",
                Channels = 2,
                MaxSWTs = 100,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                    },
                    IsRandomAvailable = true
                },
                clockFunctions = new ClockFunctions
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
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.MELDANIX_SC88_BT,
                    OEM_ClockID = 1

                }
            });
            #endregion

            #region J-BT PUCK
            // This is the first of three entries named "J-BT PUCK", so ClockName alone does not
            // pick one out. All three use OEM_ClockType BT_Puck_Bluetooth_LE with OEM_ClockID 0,
            // and the hybrid pair in transferTechnology separates them: (Meldanix_NFC, 0) for this
            // weekly puck, (Meldanix_NFC, 1) for the astro puck and (Bluetooth_only, 0) for the
            // shutter puck. Compared with the SC-M BT models it offers only None and Europe summer
            // times, drops CountryAndZip, has no display and marks languages unavailable with an
            // empty list. It is the first entry in the list to enable external inputs and
            // IsRemoteAvailable.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "J-BT PUCK",
                Channels = 2,
                MaxSWTs = 100,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
                    },
                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>
                    {
                    },
                    IsRandomAvailable = true,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,
                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,
                    ExtInput_Ch1 = new ExtInputChannel
                    {
                        ExternalInputFunction = Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                        StairwayOffWarning = false,
                        TimerTime = 1
                    },
                    ExtInput_Ch2 = new ExtInputChannel
                    {
                        ExternalInputFunction = Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                        StairwayOffWarning = false,
                        TimerTime = 1
                    },
                    ExternalInputDefinitions = new List<ExternalInputDefinition>
                    {
                        new ExternalInputDefinition
                        {
                            // Each ExternalInputDefinition limits which input functions a mode may
                            // use. Button offers Toggle and StairwayTimer, while the Switch
                            // definition below offers Toggle alone. The defaults in ExtInput_Ch1
                            // and ExtInput_Ch2, Button with Toggle, fall inside this Button list,
                            // so a fresh channel starts from a listed pair. A channel default of
                            // Switch with StairwayTimer would name a pair that no definition
                            // lists. IsStairwayOffWarningAvailable is true on this entry, yet both
                            // channel defaults still start with StairwayOffWarning false and
                            // TimerTime 1.
                            InputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<Plugin.Clocks.ExternalInputClass.en_InputFunction>
                            {
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.StairwayTimer
                            }
                        },
                        new ExternalInputDefinition
                        {
                            InputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<Plugin.Clocks.ExternalInputClass.en_InputFunction>
                            {
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle
                            }
                        },
                    }

                },
                clockFunctions = new ClockFunctions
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
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>
                {
                    new HybridClockTypesClass
                    {
                        // The Bluetooth_only option has no ListOfHybridTypes. Only the
                        // Meldanix_NFC option lists 1 and 0, which are the values the weekly and
                        // astro pucks use as OEM_Hybrid_ClockType (0 and 1).
                        DeviceType = en_Hybrid_DeviceType.Bluetooth_only,
                    },
                    new HybridClockTypesClass
                    {
                        DeviceType=en_Hybrid_DeviceType.Meldanix_NFC,
                        ListOfHybridTypes = new List<int>
                        {
                            1,
                            0
                        }
                    }
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.BT_Puck_Bluetooth_LE,
                    OEM_ClockID = 0,
                    OEM_Hybrid_DeviceType = en_Hybrid_DeviceType.Meldanix_NFC,
                    OEM_Hybrid_ClockType = 0
                }
            });


            #endregion

            #region Bridarix

            // SC88 mit 2 Kanälen
            List<ClockChannelFunctions> SC88_2CH_Channels = GenerateSC88ClockChannelFunctions(2);
            // SC88 mit 4 Kanälen
            List<ClockChannelFunctions> SC88_4CH_Channels = GenerateSC88ClockChannelFunctions(4);

            // Builds the 2-channel Bridarix SC88 model with the same generator as the 4-channel
            // one, passing the count 2 together with SC88_2CH_Channels, which was built for 2
            // channels just above. Its OEM_ID is Bridarix_Schweiz_Sagl_4 rather than
            // Meldanix_Elektronik_AG_0, so this list does not hold a single OEM_ID value. The last
            // argument differs across the four Bridarix calls in this method: 8 and 10 for the
            // SC88 pair, and 12 and 14 for the SC98 pair.
            var SC8820 = GenerateSC8840("SC-M 102.28 BT", 2, SC88_2CH_Channels, en_oem_id.Bridarix_Schweiz_Sagl_4, 8);
            // When the list starts empty, this is appended as the fourth entry, at index 3, after
            // the two SC-M BT models and the weekly puck. The returned object is added as it comes
            // back, and nothing between the generator call and this Add changes it. Any per-model
            // setting for this model is therefore decided by the generator arguments or inside the
            // generator.
            MELDANIX_SC_List.Add(SC8820);
            // This is the 4-channel counterpart, paired with SC88_4CH_Channels. Both Bridarix SC88
            // models are built by one generator, so a change there affects both.
            var SC8840 = GenerateSC8840("SC-M 104.48 BT", 4, SC88_4CH_Channels, en_oem_id.Bridarix_Schweiz_Sagl_4, 10);
            // Under the same empty-list assumption this lands at index 4, directly after its
            // 2-channel partner. Its channel-function list comes from a separate
            // GenerateSC88ClockChannelFunctions call with 4, distinct from the call with 2, and is
            // passed only to this model.
            MELDANIX_SC_List.Add(SC8840);

            #endregion

            #region SC-M 11.35 A BT
            // This is the astro 1-channel model on MELDANIX_SC88_BT with OEM_ClockID 2. Unlike the
            // weekly entries, it does not set IsRandomAvailable and offers no ZUFALL function.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 11.35 A BT",
                Channels = 1,
                MaxSWTs = 100,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA,
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.MELDANIX_SC88_BT,
                    OEM_ClockID = 2

                }
            });
            #endregion

            #region SC-M 12.35 A BT
            // This is the astro 2-channel model with OEM_ClockID 3, the last of the four IDs used
            // on MELDANIX_SC88_BT.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 12.35 A BT",
                Channels = 2,
                MaxSWTs = 100,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA,
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.MELDANIX_SC88_BT,
                    OEM_ClockID = 3

                }
            });
            #endregion

            #region J-BT PUCK
            // This is the second "J-BT PUCK" entry, the astro variant. Its clockOptions block
            // matches the weekly puck's field for field, including IsRandomAvailable set to true
            // and the same external-input defaults and definitions. Its function and switch-type
            // lists match those of the SC-M A BT models instead. In transferTechnology it keeps
            // OEM_ClockType BT_Puck_Bluetooth_LE, OEM_ClockID 0 and OEM_Hybrid_DeviceType
            // Meldanix_NFC, like the weekly puck, so OEM_Hybrid_ClockType, 1 here and 0 there, is
            // the only transfer field that tells the two apart.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "J-BT PUCK",
                Channels = 2,
                MaxSWTs = 100,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                    },
                    DisplayAvailabe = false,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
                    },
                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>
                    {
                    },
                    IsRandomAvailable = true,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,
                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,
                    ExtInput_Ch1 = new ExtInputChannel
                    {
                        ExternalInputFunction = Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                        StairwayOffWarning = false,
                        TimerTime = 1
                    },
                    ExtInput_Ch2 = new ExtInputChannel
                    {
                        ExternalInputFunction = Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                        StairwayOffWarning = false,
                        TimerTime = 1
                    },
                    ExternalInputDefinitions = new List<ExternalInputDefinition>
                    {
                        new ExternalInputDefinition
                        {
                            // These are the same two definitions as on the weekly puck. Button
                            // allows Toggle and StairwayTimer, Switch allows only Toggle, and the
                            // Button-with-Toggle defaults of both channels are covered.
                            // IsStairwayOffWarningAvailable is true here too, whereas the shutter
                            // puck further down sets it to false and drops StairwayTimer from its
                            // Button list. These definitions are new List instances, separate from
                            // the weekly puck's, so editing one copy leaves the other unchanged.
                            InputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<Plugin.Clocks.ExternalInputClass.en_InputFunction>
                            {
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.StairwayTimer
                            }
                        },
                        new ExternalInputDefinition
                        {
                            InputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<Plugin.Clocks.ExternalInputClass.en_InputFunction>
                            {
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle
                            }
                        },
                    }
                },
                clockFunctions = new ClockFunctions
                {
                    IsRemoteAvailable = true,
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA,
                },
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>
                {
                    new HybridClockTypesClass
                    {
                        // This list has the same shape as the weekly puck's. The astro puck's own
                        // OEM_Hybrid_ClockType of 1 is one of the values listed for Meldanix_NFC.
                        DeviceType = en_Hybrid_DeviceType.Bluetooth_only,
                    },
                    new HybridClockTypesClass
                    {
                        DeviceType=en_Hybrid_DeviceType.Meldanix_NFC,
                        ListOfHybridTypes = new List<int>
                        {
                            1,
                            0
                        }
                    }
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.BT_Puck_Bluetooth_LE,
                    OEM_ClockID = 0,
                    OEM_Hybrid_DeviceType = en_Hybrid_DeviceType.Meldanix_NFC,
                    OEM_Hybrid_ClockType = 1
                }
            });


            #endregion

            #region Bridarix

            // SC98 mit 2 Kanälen
            List<ClockChannelFunctions> SC98_2CH_Channels = GenerateSC98ClockChannelFunctions(2);
            // SC98 mit 4 Kanälen
            List<ClockChannelFunctions> SC98_4CH_Channels = GenerateSC98ClockChannelFunctions(4);

            // Builds the 2-channel Bridarix SC98 model. As with the SC88 pair, a single generator,
            // GenerateSC98pro4, serves both channel counts. The count 2 here and
            // SC98_2CH_Channels, built for 2 channels just above, go into it together. The OEM_ID
            // is again Bridarix_Schweiz_Sagl_4, and the last argument is 12, after the SC88 pair's
            // 8 and 10 and before the 4-channel SC98's 14.
            var SC98pro2 = GenerateSC98pro4("SC-M 2002.28 BT", 2, SC98_2CH_Channels, en_oem_id.Bridarix_Schweiz_Sagl_4, 12);
            // When the list started empty, this is appended at index 8, after the astro puck. The
            // Bridarix models therefore sit in two groups of two rather than one block: anything
            // reading them by position finds the SC88 pair at indices 3 and 4 and the SC98 pair at
            // 8 and 9.
            MELDANIX_SC_List.Add(SC98pro2);
            // This is the 4-channel SC98 counterpart, paired with SC98_4CH_Channels and the last
            // argument 14. It goes through the same GenerateSC98pro4 as the 2-channel model, so a
            // change inside that generator affects both SC98 entries.
            var SC98pro4 = GenerateSC98pro4("SC-M 2004.48 BT", 4, SC98_4CH_Channels, en_oem_id.Bridarix_Schweiz_Sagl_4, 14);
            // Appended at index 9, right before the shutter puck. After this Add, the four locals
            // SC8820, SC8840, SC98pro2 and SC98pro4 are not read again in this method.
            MELDANIX_SC_List.Add(SC98pro4);

            #endregion

            #region J-BT Puck Rollladen
            // This is the third "J-BT PUCK" entry, the shutter variant. Its OEM_Hybrid_DeviceType
            // is Bluetooth_only instead of Meldanix_NFC, and MaxSWTs is 14 instead of 100. The
            // lock times are given in minutes from midnight: 4 * 60 = 240 is 04:00 and 22 * 60 =
            // 1320 is 22:00. The display lighting default of 60 is one hour in the same unit.
            // IsRCClock is true only on this entry, and SHUTTER is the only function type whose
            // switch types include OFF.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "J-BT PUCK",
                Channels = 2,
                MaxSWTs = 14,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes> { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe },
                    DisplayAvailabe = false,
                    posMethods = new List<ClockPosMethods.en_PosMethods> { ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages> { },
                    IsAstroBlockingAvailable = true,
                    IsAbfahrdauerAvailable = true,
                    IsRueckfahrImpulsAvailable = true,
                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = false,
                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,
                    ExtInputChannelCount = 2,
                    ExtInput_Ch1 = new ExtInputChannel
                    {
                        ExternalInputFunction = Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                        StairwayOffWarning = false,
                        TimerTime = 1
                    },
                    ExtInput_Ch2 = new ExtInputChannel
                    {
                        ExternalInputFunction = Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle,
                        ExternalInputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                        StairwayOffWarning = false,
                        TimerTime = 1
                    },
                    ExternalInputDefinitions = new List<ExternalInputDefinition>
                    {
                        new ExternalInputDefinition
                        {
                            // On the shutter puck both input modes list only Toggle, so
                            // StairwayTimer, which the weekly and astro pucks allow under Button,
                            // is not listed for either mode. IsStairwayOffWarningAvailable is
                            // false on this entry, consistent with that shorter list. The channel
                            // defaults are still Button with Toggle, StairwayOffWarning false and
                            // TimerTime 1, which stays within the pairs the two definitions list.
                            InputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Button,
                            AvailableInputfunctionsForMode = new List<Plugin.Clocks.ExternalInputClass.en_InputFunction>
                            {
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle
                            }
                        },
                        new ExternalInputDefinition
                        {
                            InputMode = Plugin.Clocks.ExternalInputClass.en_InputMode.Switch,
                            AvailableInputfunctionsForMode = new List<Plugin.Clocks.ExternalInputClass.en_InputFunction>
                            {
                                Plugin.Clocks.ExternalInputClass.en_InputFunction.Toggle
                            }
                        },

                    },
                    AvailableOutputModes = new List<RCOutputModeClass.en_OutputModes>
                    {
                        RCOutputModeClass.en_OutputModes.Rollladen,
                        RCOutputModeClass.en_OutputModes.Jalousie
                    },
                    // default values
                    SperrzeitMorgens = 4 * 60, // 4 Stunden
                    SperrzeitAbends = 22 * 60, // 22 Stunden
                    DisplayBeleuchtungTime = 60 // eine Stunde
                },
                clockFunctions = new ClockFunctions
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
                    ClockFunctions.en_Available_Schalttypen.OFF,
                },
                    IsRCClock = true,
                    Available_HybridDeviceTypes = new List<HybridClockTypesClass>
                {
                    new HybridClockTypesClass
                    {
                        // The hybrid options are the same two as on the other pucks. This entry's
                        // own OEM_Hybrid_DeviceType matches the first option, the one without
                        // ListOfHybridTypes. Its OEM_Hybrid_ClockType of 0 equals the weekly
                        // puck's, and the two also share OEM_ClockType and OEM_ClockID. Matching
                        // on the clock type fields alone would therefore not separate this puck
                        // from the weekly one; the hybrid device type has to be compared as well.
                        DeviceType = en_Hybrid_DeviceType.Bluetooth_only,
                    },
                    new HybridClockTypesClass
                    {
                        DeviceType=en_Hybrid_DeviceType.Meldanix_NFC,
                        ListOfHybridTypes = new List<int>
                        {
                            1,
                            0
                        }
                    }
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.Meldanix_Elektronik_AG_0,
                    OEM_ClockType = en_Clock_type.BT_Puck_Bluetooth_LE,
                    OEM_ClockID = 0,
                    OEM_Hybrid_DeviceType = en_Hybrid_DeviceType.Bluetooth_only,
                    OEM_Hybrid_ClockType = 0
                }
            });


            #endregion

            #region SC-M 11.35 NFC
            // This is the NFC version of the weekly 1-channel SC-M model. Its transferTechnology
            // sets only Technology and NFC_Password and leaves every OEM field unset. Each of the
            // five NFC entries here carries a different NFC_Password value. Against its BT twin it
            // has a MaxSWTs of 56 instead of 100 and no IsRandomAvailable. It offers only three
            // functions, EIN_AUS, IMPULS and ZUSATZ_IMPULS, without ZYKLUS1, ZUSATZ_ZYKLUS1 or
            // ZUFALL, while the switch types STANDARD, PERMANENT and ZUSATZ are unchanged.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 11.35 NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                clockFunctions = new ClockFunctions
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
                    ClockFunctions.en_Available_Schalttypen.ZUSATZ
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1810_password
                }
            });
            #endregion

            #region SC-M 12.35 NFC
            // This is the 2-channel counterpart of the entry above. ClockName, Channels and
            // NFC_Password, SC1820_password here and SC1810_password there, are the only
            // differences. MaxSWTs stays at 56 for both channel counts. Like the 1-channel NFC
            // model it lists no ZUFALL and sets no IsRandomAvailable, so the random option that
            // the weekly SC-M 12.35 BT entry enables is absent from this entry.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 12.35 NFC",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },

                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                clockFunctions = new ClockFunctions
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
                    ClockFunctions.en_Available_Schalttypen.ZUSATZ
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1820_password
                }
            });
            #endregion

            #region SC-M 10.35 A NFC
            // This is the most limited written-out entry: MaxSWTs is 4, against 56 for the other
            // NFC models and 100 or 14 on the written-out Bluetooth entries. It is the only
            // written-out entry that sets is1813Easy. It offers just None and Europe summer times,
            // the two functions NACHT_EIN_AUS and ASTRO_EIN_AUS, and the single switch type ASTRO,
            // so STANDARD, PERMANENT and EXTRA are absent. IsLanguageAvailable is false, yet the
            // language list still holds Englisch, unlike the pucks' empty lists. Code reading this
            // entry sees one language with the flag off.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 10.35 A NFC",
                is1813Easy = true,
                Channels = 1,
                MaxSWTs = 4,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
                    },
                    IsLanguageAvailable = false,
                    clockLanguages = new List<ClockLanguages.en_Languages>
                    {
                        ClockLanguages.en_Languages.Englisch
                    }
                },
                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                {
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                {
                    ClockFunctions.en_Available_Schalttypen.ASTRO
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1813_password
                }
            });
            #endregion

            #region SC-M 11.35 A NFC
            // This is the NFC version of SC-M 11.35 A BT. The summer times, display flag, position
            // methods, languages, functions and switch types are the same lists, and like that
            // model it sets no IsRandomAvailable. MaxSWTs is 56 here instead of 100. In
            // transferTechnology it uses NFC with SC1814_password in place of the Bluetooth LE OEM
            // fields and OEM_ClockID 2.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 11.35 A NFC",
                Channels = 1,
                MaxSWTs = 56,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA,
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1814_password
                }
            });
            #endregion

            #region SC-M 12.35 A NFC
            // This is the 2-channel member of the astro NFC pair and the last entry appended, at
            // index 15 when the list started empty. It matches SC-M 11.35 A NFC except for
            // ClockName, Channels and NFC_Password, which is SC1824_password here, and MaxSWTs
            // remains 56. Because the astro function and switch-type lists are repeated in full in
            // both SC-M A BT blocks, both SC-M A NFC blocks and the astro puck, a change to the
            // astro feature set has to be made in each of those five blocks to keep them matching.
            MELDANIX_SC_List.Add(new ClockSettings
            {
                ClockName = "SC-M 12.35 A NFC",
                Channels = 2,
                MaxSWTs = 56,
                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>
                    {
                        SummerTimes.en_SummerTimes.None,
                        SummerTimes.en_SummerTimes.Europe,
                        SummerTimes.en_SummerTimes.USA,
                        SummerTimes.en_SummerTimes.Australia
                    },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>
                    {
                        ClockPosMethods.en_PosMethods.CountryAndZip,
                        ClockPosMethods.en_PosMethods.Coordinates_GPS,
                        ClockPosMethods.en_PosMethods.Coordinates_Manuell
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
                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.ASTRO,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                {
                    ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.NACHT_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EXTRA_EIN_AUS,
                    ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                {
                    ClockFunctions.en_Available_Schalttypen.STANDARD,
                    ClockFunctions.en_Available_Schalttypen.ASTRO,
                    ClockFunctions.en_Available_Schalttypen.PERMANENT,
                    ClockFunctions.en_Available_Schalttypen.EXTRA,
                }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.SC1824_password
                }
            });
            #endregion

        }
        #endregion
    }
}
