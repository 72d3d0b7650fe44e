/*
 * Builds a picker list from the special functions a device offers, holding the localized text and
 * the enum value as int.
 */
using AppLanguages.AppResources;
using Plugin.Clocks;
using System;
using System.Collections.Generic;
using static Plugin.Clocks.ClockFunctions;

namespace Save_n_carry.Models.Helper
{
    public static class EnumToStringDecoderClass
    {
        public static List<CustomListClass.CustomDisplayActionList> SpecialFunctionToUIChooseList(List<en_Available_Sonderfunktionen> SpecialFunctions)
        {
            var UIPickerList = new List<CustomListClass.CustomDisplayActionList>();
            // Output order is fixed by the order of these checks, not by the input order. Each
            // value appears at most once even if the input repeats it, and values not checked here
            // are ignored. A null list throws on the first Contains.
            if (SpecialFunctions.Contains(en_Available_Sonderfunktionen.Zeitschaltung))
                UIPickerList.Add(new CustomListClass.CustomDisplayActionList()
                    { DisplayText = Localization.SchaltzeitSonderfunktion_Einmal, IntEnum = (int) en_Available_Sonderfunktionen.Zeitschaltung });

            if (SpecialFunctions.Contains(en_Available_Sonderfunktionen.No_Special))
                UIPickerList.Add(new CustomListClass.CustomDisplayActionList()
                    { DisplayText = Localization.SchaltzeitSonderfunktion_Ohne, IntEnum = (int) en_Available_Sonderfunktionen.No_Special});
            if (SpecialFunctions.Contains(en_Available_Sonderfunktionen.EasterDay))
                UIPickerList.Add(new CustomListClass.CustomDisplayActionList()
                    { DisplayText = Localization.SchaltzeitSonderfunktion_Ostern, IntEnum = (int) en_Available_Sonderfunktionen.EasterDay});
            if (SpecialFunctions.Contains(en_Available_Sonderfunktionen.Wochentagsfunktion))
                UIPickerList.Add(new CustomListClass.CustomDisplayActionList()
                    { DisplayText = Localization.SchaltzeitSonderfunktion_Wochentagsfunktion, IntEnum = (int) en_Available_Sonderfunktionen.Wochentagsfunktion});
            // The year function has its own text key, without the SchaltzeitSonderfunktion_ prefix
            // used above.
            if (SpecialFunctions.Contains(en_Available_Sonderfunktionen.Yearfunction))
                UIPickerList.Add(new CustomListClass.CustomDisplayActionList()
                    { DisplayText = Localization.Jahresfunktion, IntEnum = (int) en_Available_Sonderfunktionen.Yearfunction});

            return UIPickerList;
        }
    }
}
