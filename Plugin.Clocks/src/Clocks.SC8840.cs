/*
 * Builds the week-program profile for the SC8840 astro clock. It allows up to 300 switching times,
 * four daylight-saving rules, three ways to set the position including country and zip, fifteen
 * display languages, random switching and external inputs, with transfer over Bluetooth LE. The
 * name, channel count, channel-function list, OEM and device ID all come from the caller;
 * GenerateClockSettings passes "SC8840", 4, the SC8840 channel-function list, VelteNix and the
 * SC8840 astro-clock ID. OEM_ClockType is fixed to Solar_Funkuhr whatever the caller passes.
 */
using System.Collections.Generic;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        //################################################################################
        //SC8840
        private static ClockSettings GenerateSC8840(string Name, int Channels, List<ClockChannelFunctions> SC8840ClockChannelFunctions, en_oem_id OEM_ID, int SC_Type)
        {
            // ExtInputChannelCount follows Channels, but four default channel objects are always
            // created; with the 4 passed by GenerateClockSettings the two agree. Each default
            // channel starts as a retriggerable Toggle in Button mode with TimerTime 01 and no
            // stairway warning. Toggle is one of the functions the Button definition allows, so
            // the defaults stay within ExternalInputDefinitions. Those definitions pair each input
            // mode with its choices: Button allows Toggle, Timer and StairwayTimer, and Switch
            // allows Perm_On and Perm_Off. IsExtInputDeactivatable is false even though the input
            // section is shown.
            ClockSettings ClockSetting = new ClockSettings
            {
                ClockName = Name,
                Channels = Channels,
                MaxSWTs = 300,

                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe, SummerTimes.en_SummerTimes.USA, SummerTimes.en_SummerTimes.Australia },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.CountryAndZip, ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>() { ClockLanguages.en_Languages.Cestina, ClockLanguages.en_Languages.Danks, ClockLanguages.en_Languages.Deutsch, ClockLanguages.en_Languages.Englisch,
                        ClockLanguages.en_Languages.Espanol, ClockLanguages.en_Languages.Francais, ClockLanguages.en_Languages.Italiano, ClockLanguages.en_Languages.Magyar, ClockLanguages.en_Languages.Nederlands,
                        ClockLanguages.en_Languages.Norsk, ClockLanguages.en_Languages.Polski, ClockLanguages.en_Languages.Portugues, ClockLanguages.en_Languages.Romana, ClockLanguages.en_Languages.Suomi, ClockLanguages.en_Languages.Svenska },
                    IsRandomAvailable = true,

                    IsExternalInputAvailable = true,
                    IsStairwayOffWarningAvailable = true,
                    IsExtInputFunctionVisible = true,
                    IsExtInputDeactivatable = false,

                    ExtInputChannelCount = Channels,

                    ExtInput_Ch1 = new ExtInputChannel { ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle, ExternalInputMode = ExternalInputClass.en_InputMode.Button, StairwayOffWarning = false, TimerTime = 01, ReTriggerable = true },
                    ExtInput_Ch2 = new ExtInputChannel { ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle, ExternalInputMode = ExternalInputClass.en_InputMode.Button, StairwayOffWarning = false, TimerTime = 01, ReTriggerable = true },
                    ExtInput_Ch3 = new ExtInputChannel { ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle, ExternalInputMode = ExternalInputClass.en_InputMode.Button, StairwayOffWarning = false, TimerTime = 01, ReTriggerable = true },
                    ExtInput_Ch4 = new ExtInputChannel { ExternalInputFunction = ExternalInputClass.en_InputFunction.Toggle, ExternalInputMode = ExternalInputClass.en_InputMode.Button, StairwayOffWarning = false, TimerTime = 01, ReTriggerable = true },

                    ExternalInputDefinitions = new List<ExternalInputDefinition>()
                    {new ExternalInputDefinition
                    { InputMode = ExternalInputClass.en_InputMode.Button
                        , AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            {ExternalInputClass.en_InputFunction.Toggle, ExternalInputClass.en_InputFunction.Timer, ExternalInputClass.en_InputFunction.StairwayTimer }
                        },
                    new ExternalInputDefinition(){ InputMode = ExternalInputClass.en_InputMode.Switch
                        , AvailableInputfunctionsForMode = new List<ExternalInputClass.en_InputFunction>()
                            { ExternalInputClass.en_InputFunction.Perm_On, ExternalInputClass.en_InputFunction.Perm_Off }
                        }   },
                },

                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.WEEK,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                        { ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.IMPULS,
                            ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1,
                            ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS2,
                            ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS3,
                            ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS4,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS2,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS3,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS4,
                            ClockFunctions.en_Available_Schaltfunktionen.ZUFALL
                        },
                    ChannelFunctions = SC8840ClockChannelFunctions,
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                        { ClockFunctions.en_Available_Schalttypen.STANDARD,
                            ClockFunctions.en_Available_Schalttypen.ZUSATZ,
                            ClockFunctions.en_Available_Schalttypen.PERMANENT
                        }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = OEM_ID,
                    OEM_ClockType = en_Clock_type.Solar_Funkuhr,
                    OEM_ClockID = SC_Type
                }
            };

            // The result has a WEEK function type, twelve Schaltfunktionen and three Schalttypen:
            // STANDARD, ZUSATZ and PERMANENT. Compared with GenerateSC98pro4, it sets no
            // MaxYearExtensionSWTs, no Sonderfunktionen, no AKTIVIEREUNG function and no
            // SP_Activation switch choice. ChannelFunctions holds the list reference that was
            // passed in, so the settings store the caller's list rather than one built here.
            return ClockSetting;
        }
    }
}
