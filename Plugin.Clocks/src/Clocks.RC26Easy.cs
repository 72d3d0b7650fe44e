/*
 * Builds the RC26easy shutter profile with the caller's name and channel count and 14 switching
 * times. It offers Europe or no daylight saving, GPS or manual coordinates, and Rollladen and
 * Jalousie output modes. Transfer is over NFC, protected by the RC26 password. Each call returns a
 * new object.
 */
using System.Collections.Generic;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        //################################################################################
        //RC26easy
        private static ClockSettings GenerateRC26Easy(string Name, int Channel)
        {
            // Unlike the RC214pro4 builder, this one sets no blocking times, display-light time,
            // IsRemoteAvailable or OEM identifiers, so those keep whatever ClockOptions,
            // ClockFunctions and TransferTechnology give them by default. The language list is
            // empty and IsLanguageAvailable is false, so no language choice is offered.
            ClockSettings ClockSetting = new ClockSettings
            {
                ClockName = Name,
                Channels = Channel,
                MaxSWTs = 14,

                clockOptions = new ClockOptions
                {
                    summerTimes = new List<SummerTimes.en_SummerTimes>() { SummerTimes.en_SummerTimes.None, SummerTimes.en_SummerTimes.Europe },
                    DisplayAvailabe = true,
                    posMethods = new List<ClockPosMethods.en_PosMethods>() { ClockPosMethods.en_PosMethods.Coordinates_GPS, ClockPosMethods.en_PosMethods.Coordinates_Manuell },
                    clockLanguages = new List<ClockLanguages.en_Languages>(),

                    IsAstroBlockingAvailable = true,
                    IsAbfahrdauerAvailable = true,
                    IsRueckfahrImpulsAvailable = true,
                    DisplaybeleuchtungAvailable = true,
                    IsLanguageAvailable = false,
                    AvailableOutputModes = new List<RCOutputModeClass.en_OutputModes>() { RCOutputModeClass.en_OutputModes.Rollladen, RCOutputModeClass.en_OutputModes.Jalousie },



                },
                clockFunctions = new ClockFunctions
                {
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.SHUTTER,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                        { ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                        { ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.OFF },
                    IsRCClock = true

                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.NFC,
                    NFC_Password = TransferTechnology.en_NFCPasswords.RC26_password,
                }
            };


            // The object is returned fully built; nothing is filled in after construction, and
            // GenerateClockSettings passes it straight to its caller.
            return ClockSetting;
        }

    }
}
