/*
 * Converts stored switching-time data into what the list shows. A switch type and function pair is
 * first reduced to an RCFunctionEnumList value. That value then selects the time text, the icon
 * file name or the localized caption, and Encode_RCUIStringTo_en_Function maps a caption back to
 * the value. Each unmatched case falls back to DEACTIVATED, "--:--", the invisible manual icon or
 * an empty caption.
 */
using Plugin.Clocks;
using System;


namespace Save_n_carry.Models.RCHelper
{
    public static class RCDecoderClass
    {
        /// <summary>
        /// Only UHRZEIT yields an active value: EIN gives FIXED, and either astro function gives
        /// ASTRO. Every other pair returns DEACTIVATED, including any DEAKTIVIERT one, because that
        /// is the starting value and the DEAKTIVIERT branch only assigns it again.
        /// </summary>
        public static Defines.RCFunctionEnumList Encode_Function_CLDxStructToRCUIStruct(Project.SchaltzeitStructClass schaltzeitStruct)
        {
            Defines.RCFunctionEnumList _en_Function = Defines.RCFunctionEnumList.DEACTIVATED;
            switch (schaltzeitStruct.Schalttyp)
            {
                case SchalttypClass.en_UsedSchalttyp.UHRZEIT:
                    switch (schaltzeitStruct.Schaltfunktion)
                    {
                        case SchaltfunktionClass.en_UsedSchaltfunktion.EIN:
                            _en_Function = Defines.RCFunctionEnumList.FIXED;
                            break;
                        case SchaltfunktionClass.en_UsedSchaltfunktion.AUS:
                            _en_Function = Defines.RCFunctionEnumList.DEACTIVATED;
                            break;
                        case SchaltfunktionClass.en_UsedSchaltfunktion.ASTRO_EIN:
                        case SchaltfunktionClass.en_UsedSchaltfunktion.ASTRO_AUS:
                            _en_Function = Defines.RCFunctionEnumList.ASTRO;
                            break;
                        default:
                            break;
                    }
                    break;
                case SchalttypClass.en_UsedSchalttyp.DEAKTIVIERT:
                    if (schaltzeitStruct.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.AUS)
                    {
                        _en_Function = Defines.RCFunctionEnumList.DEACTIVATED;
                    }
                    break;
                default:
                    break;
            }
            return _en_Function;
        }
        

        /// <summary>
        /// Schaltzeit is passed by value, so the subtraction in the ASTRO case doesn't reach the
        /// caller. FIXED times are formatted in 24-hour form.
        /// </summary>
        public static string Encode_Time_CLDxStructToRCUIStruct(int Schaltzeit, Defines.RCFunctionEnumList rCFunctionEnum)
        {
            string Time_String = "--:--";
            switch (rCFunctionEnum)
            {
                case Defines.RCFunctionEnumList.DEACTIVATED:
                    Time_String = "--:--";
                    break;
                case Defines.RCFunctionEnumList.FIXED:
                    Time_String = Project.OptionsToUIConverter.ConvertRCOptionsIntToString(Schaltzeit, ClockOptions.RCOptionsEnum._24hrs);
                    break;
                case Defines.RCFunctionEnumList.ASTRO:
                    // Astro times are shifted down by 90 before formatting, e.g. a stored 120 is
                    // passed on as 30.
                    Schaltzeit = Schaltzeit - 90;
                    Time_String = Project.OptionsToUIConverter.ConvertRCAstrotimeToString(Schaltzeit) + "";
                    break;
                default:
                    break;
            }
            return Time_String;
        }

        public static string Decode_RC_en_FunctionToRCUIString(Defines.RCFunctionEnumList rCFunctionEnum)
        {
            // Starts at the same icon as DEACTIVATED, so any value not listed also gets it.
            string SWT = "ic_manual_invisible.png";
            switch (rCFunctionEnum)
            {
                case Defines.RCFunctionEnumList.DEACTIVATED:
                    SWT = "ic_manual_invisible.png";
                    break;
                case Defines.RCFunctionEnumList.ASTRO:
                    SWT = "ic_astro.png";
                    break;
                case Defines.RCFunctionEnumList.FIXED:
                    SWT = "ic_auto_black.png";
                    break;
                default:
                    break;
            }
            return SWT;
        }

        public static string Decode_RC_FunctionToFunction_Text(Defines.RCFunctionEnumList rCFunctionEnum)
        {
            // Values not listed give an empty caption.
            string Function_Text = string.Empty;
            switch (rCFunctionEnum)
            {
                case Defines.RCFunctionEnumList.FIXED:
                    Function_Text = AppLanguages.AppResources.RC_Localization.Localization.Uhrzeit;
                    break;
                case Defines.RCFunctionEnumList.ASTRO:
                    Function_Text = AppLanguages.AppResources.RC_Localization.Localization.Astro;
                    break;
                case Defines.RCFunctionEnumList.DEACTIVATED:
                    Function_Text = AppLanguages.AppResources.RC_Localization.Localization.Off;
                    break;
                default:
                    break;
            }
            return Function_Text;
        }

        /// <summary>
        /// Compares against the current resources' captions using case-sensitive ordinal Equals.
        /// The Off caption, unknown text or a caption from another language all give DEACTIVATED,
        /// and a null Value throws NullReferenceException.
        /// </summary>
        public static Defines.RCFunctionEnumList Encode_RCUIStringTo_en_Function(string Value)
        {
            if (Value.Equals(AppLanguages.AppResources.RC_Localization.Localization.Uhrzeit))
            {
                return Defines.RCFunctionEnumList.FIXED;
            }
            else if (Value.Equals(AppLanguages.AppResources.RC_Localization.Localization.Astro))
            {
                return Defines.RCFunctionEnumList.ASTRO;
            }
            else
                return Defines.RCFunctionEnumList.DEACTIVATED;
        }
    }
}
