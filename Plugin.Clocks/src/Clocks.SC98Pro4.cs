/*
 * Builds the year-program profile shared by SC98pro4 and Megapro. The caller supplies the name,
 * channel count, channel-function list, OEM and device ID. The builder fixes 300 switching times
 * plus 60 year-extension ones, four daylight-saving rules, three position methods, fifteen
 * languages, random switching, four external-input channels, and Bluetooth LE transfer with
 * OEM_ClockType Solar_Funkuhr. GenerateClockSettings calls it twice, both times with 4 channels,
 * the SC9840 channel-function list and VelteNix, so the two devices differ only in ClockName and
 * OEM_ClockID.
 */
using System.Collections.Generic;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        //################################################################################
        //SC98pro4
        private static ClockSettings GenerateSC98pro4(string Name, int Channel, List<ClockChannelFunctions> SC9840ClockChannelFunctions, en_oem_id OEM_ID, int DeviceType)
        {
            // The option block matches GenerateSC8840 except for the Switch input definition,
            // which adds SP_Activation to Perm_On and Perm_Off. ExtInputChannelCount tracks
            // Channel while four default channel objects are always built, each a retriggerable
            // Toggle in Button mode with TimerTime 01 and no stairway warning. The 4 passed by
            // both callers keeps the count and the objects aligned. MaxYearExtensionSWTs is set
            // alongside MaxSWTs as a separate figure of 60.
            ClockSettings ClockSetting = new ClockSettings
            {
                ClockName = Name,
                Channels = Channel,
                MaxSWTs = 300,
                MaxYearExtensionSWTs = 60,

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

                    ExtInputChannelCount = Channel,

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
                            { ExternalInputClass.en_InputFunction.Perm_On, ExternalInputClass.en_InputFunction.Perm_Off, ExternalInputClass.en_InputFunction.SP_Activation }
                        }   },
                },

                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.YEAR,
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
                        ClockFunctions.en_Available_Schaltfunktionen.ZUFALL,
                        ClockFunctions.en_Available_Schaltfunktionen.AKTIVIEREUNG 
                        },
                    Sonderfunktionen = new List<ClockFunctions.en_Available_Sonderfunktionen>
                        { ClockFunctions.en_Available_Sonderfunktionen.OHNE,
                        ClockFunctions.en_Available_Sonderfunktionen.OSTERFUNKTION,
                        ClockFunctions.en_Available_Sonderfunktionen.JAHRESFUNKTION
                        },
                    ChannelFunctions = SC9840ClockChannelFunctions,
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                        { ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ZUSATZ,
                        ClockFunctions.en_Available_Schalttypen.PERMANENT,
                        ClockFunctions.en_Available_Schalttypen.SONDERPORGRAMM
                        }
                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = OEM_ID,
                    OEM_ClockType = en_Clock_type.Solar_Funkuhr,
                    OEM_ClockID = DeviceType
                }
            };

            // The YEAR function type comes with thirteen Schaltfunktionen, which adds AKTIVIEREUNG
            // to the SC8840 list. It also has three Sonderfunktionen (OHNE, OSTERFUNKTION and
            // JAHRESFUNKTION) and four Schalttypen, adding SONDERPORGRAMM. The parameter named
            // SC9840ClockChannelFunctions is stored as given in ChannelFunctions. OEM_ClockID
            // takes DeviceType as an int, so the caller's cast from en_VelteNix_AstroClock decides
            // which device entry the profile names.
            return ClockSetting;
        }
    }
}
