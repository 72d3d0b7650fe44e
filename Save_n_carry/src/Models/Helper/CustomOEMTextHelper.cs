/*
 * Converts lists of enum values into picker entries. Each recognised value becomes a
 * CustomDisplayActionList holding a label and the value cast to int in IntEnum. Entries keep the
 * input order, duplicates in the input give duplicate entries, and values without a case are
 * silently skipped. DescriptionText is never set here and stays null. A null input list throws
 * when the foreach starts.
 */
using AppLanguages.AppResources;
using Plugin.Clocks;
using System.Collections.Generic;
using static Plugin.Clocks.ClockFunctions;
using static Plugin.Clocks.TransferTechnology;
using Save_n_carry.Models.Project;

namespace Save_n_carry.Models.Helper
{
    public static class CustomOEMTextHelper
    {
        /// <summary>
        /// Creates an List for picker with oem label for 002, 0x0000, PRO4 and the Technologies IFSE, RFE
        /// </summary>
        public static List<CustomListClass.CustomDisplayActionList> GetOEMLabelsForEasyAndPro4AndTransferTechnologie(List<en_Transfertechnology> ListOfTechnologies)
        {
            var ReturnList = new List<CustomListClass.CustomDisplayActionList>();

            // Only two transfer technologies have a case; every other technology in the list
            // produces no entry.
            foreach (var tech in ListOfTechnologies)
            {
                switch (tech)
                {
                    case en_Transfertechnology.Variable_PRO4: // PRO4
                        // The label comes from OEMModel rather than from Localization, so it
                        // follows the configured OEM text instead of the UI language.
                        ReturnList.Add(new CustomListClass.CustomDisplayActionList() { DisplayText = OEMModel.OEMLabelForPro4, IntEnum = (int)tech });
                        break;
                    case en_Transfertechnology.Variable_SE: // 002
                        // IntEnum holds the enum's numeric value so the caller can cast the
                        // selected entry back to en_Transfertechnology.
                        ReturnList.Add(new CustomListClass.CustomDisplayActionList() { DisplayText = OEMModel.OEMLabelForEasy, IntEnum = (int)tech });
                        break;
                }
            }

            return ReturnList;
        }

        /// <summary>
        /// Creates a List for UI with Displatexts and its values
        /// </summary>
        public static List<CustomListClass.CustomDisplayActionList> GetLabelsForClockfunctionTypes(List<en_ClockfunctionType> ListOfClockfunctionTypes)
        {
            var ReturnList = new List<CustomListClass.CustomDisplayActionList>();

            // Handles eight clock function types, each mapped to a localized label. Any other
            // en_ClockfunctionType value is dropped, so the result can be shorter than the input.
            foreach (var temp in ListOfClockfunctionTypes)
            {

                switch (temp)
                {
                    
                    // Astro, week, blinds and year clocks use the Localization keys prefixed
                    // SchaltuhrTyp_.
                    case en_ClockfunctionType.AstroClock:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            { 
                                DisplayText = Localization.SchaltuhrTyp_Astrouhr, 
                                IntEnum = (int)temp
                            });
                        break;
                    case en_ClockfunctionType.WeekClock:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.SchaltuhrTyp_Wochenuhr,
                                IntEnum = (int)temp
                            });
                        break;
                    case en_ClockfunctionType.BlindsClock:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.SchaltuhrTyp_Rollladenuhr,
                                IntEnum = (int)temp
                            });
                        break;
                    case en_ClockfunctionType.YearClock:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.SchaltuhrTyp_Jahresuhr,
                                IntEnum = (int)temp
                            });
                        break;
                    // Climate, thermostat, hygrostat and twilight types use keys named after the
                    // function itself.
                    case en_ClockfunctionType.Climate:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.Climate,
                                IntEnum = (int)temp
                            });
                        break;
                    case en_ClockfunctionType.ClockThermostate:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.ClockThermostat,
                                IntEnum = (int)temp
                            });
                        break;
                    case en_ClockfunctionType.Hygrostat:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.Hygrostat,
                                IntEnum = (int)temp
                            });
                        break;
                    case en_ClockfunctionType.TwilightSwitch:
                        ReturnList.Add(
                            new CustomListClass.CustomDisplayActionList()
                            {
                                DisplayText = Localization.TwilightSwitch,
                                IntEnum = (int)temp
                            });
                        break;
                }
            }

            return ReturnList;
        }
    }
}
