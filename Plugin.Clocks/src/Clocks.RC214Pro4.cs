using System.Collections.Generic;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        //################################################################################
        //RC214pro4
        private static ClockSettings GenerateRC214Pro4(string Name, int Channel, en_VelteNix_Rolladencomputer DeviceType)
        {
            // Shared builder for the RC214pro4, SSU and Rollomatic_pro4 shutter controllers; only
            // DeviceType tells them apart on the Bluetooth LE side. OEM_ID is fixed to VelteNix
            // here, so this builder cannot serve devices from another OEM. Blocking times are
            // counted in minutes after midnight: morning 240 is 04:00 and evening 22 * 60 = 1320
            // is 22:00. DisplayBeleuchtungTime is 60. Compared with RC26easy, this profile adds
            // remote availability but otherwise keeps the same 14-step shutter function set.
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
                    SperrzeitMorgens = 240,
                    SperrzeitAbends = 22 * 60, //22h,
                    DisplayBeleuchtungTime = 60


                },
                clockFunctions = new ClockFunctions
                {
                    IsRemoteAvailable = true,
                    ClockFunctionType = ClockFunctions.en_ClockfunctionType.SHUTTER,
                    Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>
                        { ClockFunctions.en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            ClockFunctions.en_Available_Schaltfunktionen.EIN_AUS, },
                    Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>
                        { ClockFunctions.en_Available_Schalttypen.STANDARD,
                        ClockFunctions.en_Available_Schalttypen.ASTRO,
                        ClockFunctions.en_Available_Schalttypen.OFF },
                    IsRCClock = true

                },
                transferTechnology = new TransferTechnology
                {
                    Technology = TransferTechnology.en_Transfertechnology.Bluetooth_LE,
                    OEM_ID = en_oem_id.VelteNix,
                    OEM_ClockType = en_Clock_type.Rolladencomputer,
                    OEM_ClockID = (int)DeviceType

                }
            };

            // The enum DeviceType is cast to int for OEM_ClockID, so the enum's numeric values
            // must match the device IDs.
            return ClockSetting;
        }
    }
}
