/*
 * Turns external-input enum values into localized display text by switching on the value and
 * reading the matching resource string. The two methods differ on values they don't list: the mode
 * decoder falls back to an empty string, and the function decoder falls back to null.
 */
using Save_n_carry.Models.BaseClasses.Properties;

namespace Save_n_carry.Models.BaseClasses.Helper
{
    public static class EnumerationToStringConverter
    {
        /// <summary>
        /// Only Button and Switch have a label; any other mode keeps the empty string set on the
        /// first line.
        /// </summary>
        public static string DecodeExtInputModeToString(ExternalInputModes externalInput)
        {
            string result = string.Empty;
            switch (externalInput)
            {
                case ExternalInputModes.Button:
                    result = AppLanguages.AppResources.RC_Localization.Localization.InputMode_Button;
                    break;
                case ExternalInputModes.Switch:
                    result = AppLanguages.AppResources.RC_Localization.Localization.InputMode_Switch;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Six functions have labels, read from two resource classes. An unlisted function returns
        /// null, so a caller that displays the result must handle null.
        /// </summary>
        public static string DecodeExtInputFunctionToString(ExternalInputFunctions Function)
        {
            string result = null;
            switch (Function)
            {
                case ExternalInputFunctions.Toggle:
                    result = AppLanguages.AppResources.RC_Localization.Localization.extInput_Toggle;
                    break;

                case ExternalInputFunctions.Timer:
                    result = AppLanguages.AppResources.Localization.ExtInputTimer;
                    break;

                case ExternalInputFunctions.StairwayTimer:
                    result = AppLanguages.AppResources.RC_Localization.Localization.extInput_Stairway;
                    break;

                case ExternalInputFunctions.Perm_On:
                    result = AppLanguages.AppResources.Localization.ExtInputPerm_On;
                    break;

                case ExternalInputFunctions.Perm_Off:
                    result = AppLanguages.AppResources.Localization.ExtInputPerm_Off;
                    break;

                case ExternalInputFunctions.SP_Activate:
                    result = AppLanguages.AppResources.Localization.ExtInput_SP_Activation;
                    break;
            }
            return result;
        }
    }
}
