/*
 * Turns clock option values into the text the UI shows, and turns edited time text back into
 * option numbers. Most methods are standalone switches that map one enum or int to a localized
 * resource string or a fixed literal. Values that no case matches fall back to null, an empty
 * string or a preset default, depending on the method. The hybrid device decoder is the one place
 * that reads shared state: it checks Clocks.AvailableClocks and packs the device type and sub-type
 * into one int per list entry. The time helpers go through TimeSpan for both formatting and
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppLanguages.AppResources.SommerWinter;
using OptionsLocalization = AppLanguages.AppResources.Options.Localization;
using AppLanguages.AppResources;
using Plugin.Clocks;
using static Save_n_carry.Models.Astro.PLZKoordinatenDatenbank;
using en_HybridDeviceTypes = Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType;
using BLE_UART_COMMANDS = BLE_Commands.BLE_UART_Commands;

namespace Save_n_carry.Models.Project
{
    /// <summary>
    /// Holds no fields, so its static members can be called in any order and from anywhere.
    /// </summary>
    public static class OptionsToUIConverter
    {
        /// <summary>
        /// Maps the clock language enum to the language's own name as a fixed literal rather than a
        /// localized resource, so the text does not change with the app language. Any value without
        /// a case returns null.
        /// </summary>
        public static string DecodeEnumLanguageToString(Plugin.Clocks.ClockLanguages.en_Languages language)
        {
            string _language = null;
            switch (language)
            {
                case (Plugin.Clocks.ClockLanguages.en_Languages.Tschechisch):
                    _language = "Cestina";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Daenisch):
                    _language = "Dansk";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Deutsch):
                    _language = "Deutsch";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Englisch):
                    _language = "English";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Spanisch):
                    _language= "Español";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Franzoesisch):
                    _language = "Francais";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Italienish):
                    _language = "Italiano";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Ungarisch):
                    _language = "Magyar";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Niederlaendisch):
                    _language = "Nederlands";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Norwegisch):
                    _language = "Norsk";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Polnisch):
                    _language = "Polski";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Portugiesisch):
                    _language = "Portugues";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Rumaenisch):
                    _language = "Romana";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Finnisch):
                    _language = "Suomi";
                    break;
                case (Plugin.Clocks.ClockLanguages.en_Languages.Schwedisch):
                    _language = "Svenska";
                    break;
            }

            return _language;
        }

        /// <summary>
        /// Returns the localized name of the daylight-saving rule; values outside the four cases
        /// return null.
        /// </summary>
        public static string DecodeEnumSommerWinterToString(SummerTimes.en_SummerTimes Sommerwinter)
        {
            string DisplaySommerWinter = null;
            switch (Sommerwinter)
            {
                case (SummerTimes.en_SummerTimes.Ohne):
                    DisplaySommerWinter = SommerWinter.SommerWinter_Ohne;
                    break;
                case (SummerTimes.en_SummerTimes.Europa):
                    DisplaySommerWinter = SommerWinter.SommerWinter_Europa;
                    break;
                case (SummerTimes.en_SummerTimes.USA):
                    DisplaySommerWinter = SommerWinter.SommerWinter_USA;
                    break;
                case (SummerTimes.en_SummerTimes.Australien):
                    DisplaySommerWinter = SommerWinter.SommerWinter_Australien;
                    break;
            }
            return DisplaySommerWinter;
        }

        /// <summary>
        /// Gives the localized label for how the clock's position is set; unmatched values return
        /// null.
        /// </summary>
        public static string DecodeEnumPosMethodToString(ClockPosMethods.en_PosMethods posMethod)
        {
            string CoordinatesMethod = null;
            switch (posMethod)
            {
                case (ClockPosMethods.en_PosMethods.Postleitzahl):
                    CoordinatesMethod = OptionsLocalization.Options_PosMethod_LandPLZ;
                    break;
                case (ClockPosMethods.en_PosMethods.GPS_aktuell):
                    CoordinatesMethod = OptionsLocalization.Options_PosMethod_Koord_GPS;
                    break;
                case (ClockPosMethods.en_PosMethods.Manuell):
                    CoordinatesMethod = OptionsLocalization.Options_PosMethod_Koord_Manuell;
                    break;
            }

            return CoordinatesMethod;
        }
        
        /// <summary>
        /// Shows only the postal-code string of the entry; PLZ must not be null, since the member
        /// access would throw.
        /// </summary>
        public static string ConvertPLZKoordinatenToString(PLZKoordinaten PLZ) => PLZ.PLZ;

        /// <summary>
        /// Formats a stored option number for display. The first three options are read as seconds
        /// and printed as minutes:seconds, so 90 becomes 01:30. The lock times and switch time are
        /// read as minutes and printed as hours:minutes, so 960 becomes 16:00. The mm and hh
        /// specifiers print only their own component of the span, so 3600 seconds or more loses its
        /// hour part and a day or more of minutes loses its day part. Unmatched options return
        /// null.
        /// </summary>
        public static string ConvertRCOptionsIntToString(int iValue, ClockOptions.RCOptionsEnum TimeFormat)
        {
            string outPutString = null;
            // The colons are backslash-escaped because a custom TimeSpan format accepts ':' only
            // as an escaped or quoted literal.
            string[] DateFormats = new string[2] { "mm\\:ss", "hh\\:mm" };
            TimeSpan tsConvertTime = new TimeSpan();

            switch (TimeFormat)
            {
                case (ClockOptions.RCOptionsEnum.Displaybeleuchtung):
                case (ClockOptions.RCOptionsEnum.Abfahrdauer):
                case (ClockOptions.RCOptionsEnum.Rueckfahrimpuls):
                    // A negative iValue builds a negative span, but a custom TimeSpan format
                    // prints no sign, so -90 shows as 01:30.
                    tsConvertTime = new TimeSpan(0, 0, iValue);
                    outPutString = tsConvertTime.ToString(DateFormats[0]);
                    break;
                case (ClockOptions.RCOptionsEnum.Sperrzeitabends):
                case (ClockOptions.RCOptionsEnum.Sperrzeitmorgens):
                    tsConvertTime = new TimeSpan(0, iValue, 0);
                    outPutString = tsConvertTime.ToString(DateFormats[1]);
                    break;
                // Switch time uses the same minutes-to-hours:minutes formatting as the two lock
                // times.
                case (ClockOptions.RCOptionsEnum.Schaltzeit):
                    tsConvertTime = new TimeSpan(0, iValue, 0);
                    outPutString = tsConvertTime.ToString(DateFormats[1]);
                    break;
            }

            return outPutString;
        }

        /// <summary>
        /// Writes an astro offset in minutes with an explicit sign and a space: 15 gives "+ 15
        /// min", 0 gives "± 0 min" and -15 gives "- 15 min".
        /// </summary>
        public static string ConvertRCAstrotimeToString(int iValue)
        {
            string textValue = null;

            if (iValue > 0)
            {
                textValue = string.Format("+ {0} min", iValue);
            }
            else if (iValue == 0)
            {
                textValue = string.Format("± {0} min", iValue);
            }
            else
            {
                // The value is negated so the sign comes only from the literal prefix and is not
                // printed twice.
                iValue = iValue * (-1);
                textValue = string.Format("- {0} min", iValue);
            }

            return textValue;
        }

        /// <summary>
        /// Reverses ConvertRCOptionsIntToString by parsing the text as a TimeSpan, reading it as
        /// hours*60+minutes, then clamping it to the option's ClockOptions bounds. Schaltzeit is
        /// not clamped. A minutes:seconds string such as 01:30 parses as one hour thirty and yields
        /// 90, the same number the seconds option started from, so both unit kinds round-trip
        /// through this one formula. Null or unparsable text lands in the empty catch and returns 0
        /// without clamping.
        /// </summary>
        public static int ConvertRCOptionsStringToInt(string sValue, ClockOptions.RCOptionsEnum TimeFormat)
        {
            int intValue=0;
            TimeSpan ts=new TimeSpan();

            try
            {
                ts = TimeSpan.Parse(sValue);
                // Days and seconds of the parsed span are dropped: "16:00" gives 960, "1.02:00"
                // gives 120, and "00:01:30" gives 1.
                intValue = ts.Hours * 60 + ts.Minutes;

                switch(TimeFormat)
                {
                    case (ClockOptions.RCOptionsEnum.Displaybeleuchtung):
                        if (intValue > ClockOptions.MaxDisplayBeleuchtung)
                            intValue = ClockOptions.MaxDisplayBeleuchtung;
                        if (intValue < ClockOptions.MinDisplayBeleuchtung)
                            intValue = ClockOptions.MinDisplayBeleuchtung;
                        break;
                    case (ClockOptions.RCOptionsEnum.Abfahrdauer):
                        if (intValue > ClockOptions.MaxAbfahrdauer)
                            intValue = ClockOptions.MaxAbfahrdauer;
                        if (intValue < ClockOptions.MinAbfahrdauer)
                            intValue = ClockOptions.MinAbfahrdauer;
                        break;
                    case (ClockOptions.RCOptionsEnum.Rueckfahrimpuls):
                        if (intValue > ClockOptions.MaxRückahrimpuls)
                            intValue = ClockOptions.MaxRückahrimpuls;
                        if (intValue < ClockOptions.MinRückahrimpuls)
                            intValue = ClockOptions.MinRückahrimpuls;
                        break;
                    case (ClockOptions.RCOptionsEnum.Sperrzeitabends):
                        if (intValue > ClockOptions.MaxSperrzeiAbends)
                            intValue = ClockOptions.MaxSperrzeiAbends;
                        if (intValue < ClockOptions.MinSperrzeitAbends)
                            intValue = ClockOptions.MinSperrzeitAbends;
                        break;
                    case (ClockOptions.RCOptionsEnum.Sperrzeitmorgens):
                        if (intValue > ClockOptions.MaxSperrzeitMorgens)
                            intValue = ClockOptions.MaxSperrzeitMorgens;
                        if (intValue < ClockOptions.MinSperrzeitMorgens)
                            intValue = ClockOptions.MinSperrzeitMorgens;
                        break;
                    // Switch time passes through with no bounds applied.
                    case (ClockOptions.RCOptionsEnum.Schaltzeit):
                        break;
                }
            }
            catch (Exception e)
            {

            }
            return intValue;
        }

        /// <summary>
        /// Returns the localized on/off text for the retrigger setting. The variable starts at the
        /// On text, so any value other than Off or On also shows as On.
        /// </summary>
        public static string DecodeExtInputRetriggerFunctionToString(ExternalInputClass.en_Retrigger reTrigger)
        {
            string outToString = Localization.ExtInputRetrigger_On;

            switch (reTrigger)
            {
                case ExternalInputClass.en_Retrigger.Off:
                    outToString = Localization.ExtInputRetrigger_Off;
                    break;
                case ExternalInputClass.en_Retrigger.On:
                    outToString = Localization.ExtInputRetrigger_On;
                    break;
            }

            return outToString;
        }

        /// <summary>
        /// Returns the label for an external input function. Toggle and Staircaselighting take
        /// their text from the RC_Localization resources and the others from the main Localization
        /// resources; unmatched values return null.
        /// </summary>
        public static string DecodeExtInputFunctionToString(ExternalInputClass.en_InputFunction Function)
        {
            string outToString = null;

            switch (Function)
            {
                case ExternalInputClass.en_InputFunction.Toggle:
                    outToString = AppLanguages.AppResources.RC_Localization.Localization.extInput_Toggle;
                    break;
                case ExternalInputClass.en_InputFunction.Timer:
                    outToString = Localization.ExtInputTimer;
                    break;
                case ExternalInputClass.en_InputFunction.Staircaselighting:
                    outToString = AppLanguages.AppResources.RC_Localization.Localization.extInput_Stairway;
                    break;
                case ExternalInputClass.en_InputFunction.Sperren_An:
                    outToString = Localization.ExtInputPerm_On;
                    break;
                case ExternalInputClass.en_InputFunction.Sperren_Aus:
                    outToString = Localization.ExtInputPerm_Off;
                    break;
                case ExternalInputClass.en_InputFunction.ThermostatActivation:
                    outToString = Localization.ExtInput_SP_Activation;
                    break;
            }

            return outToString;
        }

        /// <summary>
        /// Maps the button or switch input mode to its RC_Localization label; other values return
        /// null.
        /// </summary>
        public static string DecodeExtInputModeToString(ExternalInputClass.en_InputMode Mode)
        {
            string outToString = null;

            switch (Mode)
            {
                case (ExternalInputClass.en_InputMode.Button):
                    outToString = AppLanguages.AppResources.RC_Localization.Localization.InputMode_Button;
                    break;
                case (ExternalInputClass.en_InputMode.Switch):
                    outToString = AppLanguages.AppResources.RC_Localization.Localization.InputMode_Switch;
                    break;
            }
            return outToString;
        }

        /// <summary>
        /// Returns the localized Yes text for true and No otherwise.
        /// </summary>
        public static string DecodeoBoolToString(bool Value)
        {
            string result = Localization.AlertDialog_No;

            if (Value == true)
                result = Localization.AlertDialog_Yes;

            return result;
        }

        /// <summary>
        /// Labels an RC sub-type code by comparing it with the int values of RCTypes.en_ClockTypes:
        /// SRC gives the shutters text, JRC gives the blinds text, and anything else gives null.
        /// </summary>
        public static string DecodeEnumHybridClockTypeToString_RC(int RC_ClockType)
        {
            string output = null;
            switch (RC_ClockType)
            {
                case ((int)RCTypes.en_ClockTypes.SRC):
                    output = $"{Localization.Shutters}";
                    break;
                case ((int)RCTypes.en_ClockTypes.JRC):
                    output = $"{Localization.Blinds}";
                    break;
            }

            return output;
        }

        /// <summary>
        /// Returns a label and a description for a switch-clock sub-type code. Both start as empty
        /// strings, so an unmatched code returns two empty strings and YTS returns a label with an
        /// empty description.
        /// </summary>
        public static (string output, string desc) DecodeEnumHybridClockTypeToString_SC(int SC_ClockType)
        {
            string DescriptionString = string.Empty;
            string OutputString = string.Empty;

            switch (SC_ClockType)
            {
                case (int)SCTypes.en_ClockTypes.AZS:
                    OutputString = $"{Localization.AstroTimeSwitch}";
                    DescriptionString = $"{Localization.AstroTimeSwitchDescription}";
                    break;
                case (int)SCTypes.en_ClockTypes.WZS:
                    OutputString = $"{Localization.WeeklyTimeSwtich}";
                    DescriptionString = $"{Localization.WeeklyTimeSwitchDescription}";
                    break;
                case (int)SCTypes.en_ClockTypes.YTS:
                    OutputString = $"{Localization.SchaltuhrTyp_Jahr}";
                    break;
            }

            return (OutputString, DescriptionString);
        }

        /// <summary>
        /// One selectable entry in the hybrid device list: a display label, an optional
        /// description, and IntEnum, which holds the device type shifted above the low byte plus
        /// the sub-type in the low byte.
        /// </summary>
        public class HybridDeviceTypeResult
        {
            public string Label { get; set; }
            public string DescriptionLabel { get; set; }
            public int IntEnum { get; set; }
        }

        /// <summary>
        /// Builds the UI entries for a hybrid device. The shutter and clock types emit one entry
        /// per sub-type in ListOfHybridTypes, or a single entry with a zero low byte when that list
        /// is empty. The climate, thermostat and hygrostat types ignore the sub-type list and add
        /// at most one entry. Any other device type returns an empty list. clockTypes must not be
        /// null, and for the first two types neither may its list.
        /// </summary>
        public static List<HybridDeviceTypeResult> DecodeEnumHybridDeviceTypeForUI(HybridClockTypesClass clockTypes)
        {
            string OutputString = null;
            string DescriptionString = string.Empty;

            // Liste ist ggf. leer und muss in diesem Fall nachgefüllt werden aus mitgegebenm DeviceType
            List<HybridDeviceTypeResult> outList = new List<HybridDeviceTypeResult>();

            switch (clockTypes.DeviceType)
            {
                case en_HybridDeviceTypes.WindStormRain:
                    OutputString = $"{Localization.ShutterBlindControl}";
                    DescriptionString = $"{Localization.ShutterDescription}";

                    // Example of IntEnum: a device type value of 2 with no sub-types gives 2 << 8
                    // = 512.
                    if (clockTypes.ListOfHybridTypes.Count == 0)
                        outList.Add(new HybridDeviceTypeResult() { Label = OutputString, DescriptionLabel = DescriptionString, IntEnum = ((int)clockTypes.DeviceType << 8) });
                    else
                    {
                        foreach (int listElement in clockTypes.ListOfHybridTypes)
                        {
                            // With sub-type 1 the same type gives 512 + 1 = 513; the two parts
                            // stay separable only while sub-types are below 256. The description
                            // is built as "{desc} ,{label}", and a sub-type with no label leaves
                            // the text ending in " ,".
                            outList.Add(new HybridDeviceTypeResult() { Label = OutputString ?? "", DescriptionLabel = $"{DescriptionString} ,{DecodeEnumHybridClockTypeToString_RC(listElement)}", IntEnum = ((int)clockTypes.DeviceType << 8) + listElement });
                        }
                    }
                    break;
                case en_HybridDeviceTypes.Clock:
                    // In this case the single entry for an empty sub-type list carries no
                    // DescriptionLabel, so that property stays null.
                    OutputString = $"{Localization.SchaltzeitTyp_Standard}-{Localization.Zeitschaltuhr} ";

                    if (clockTypes.ListOfHybridTypes.Count == 0)
                        outList.Add(new HybridDeviceTypeResult() { Label = OutputString, IntEnum = ((int)clockTypes.DeviceType << 8) });
                    else
                    {
                        
                        foreach (int listElement in clockTypes.ListOfHybridTypes)
                        {
                            // Each sub-type takes both its label and its description from the SC
                            // decoder, so an unknown code still gets a distinct IntEnum but has
                            // empty texts.
                            var RetValues = DecodeEnumHybridClockTypeToString_SC(listElement);
                            outList.Add(new HybridDeviceTypeResult() { Label = RetValues.output ?? "", DescriptionLabel = RetValues.desc ?? "", IntEnum = ((int)clockTypes.DeviceType << 8) + listElement } );
                        }
                    }
                    break;
                case en_HybridDeviceTypes.Climate:
                    // Comparing FirstOrDefault with null works as an existence test over the
                    // currently available clocks; if none has this hybrid type, no entry is added.
                    // Thermostat and Hygrostat below use the same test.
                    if (Clocks.AvailableClocks.FirstOrDefault(x => x.transferTechnology.OEM_Hybrid_ClockType == (int)en_HybridDeviceTypes.Climate) != null)
                    {
                        OutputString = $"{Localization.Climate}";
                        outList.Add(new HybridDeviceTypeResult() { Label = OutputString, DescriptionLabel = $"{Localization.Climate_Description}", IntEnum = ((int)clockTypes.DeviceType << 8) });
                    }
                        break;
                case en_HybridDeviceTypes.Thermostat:
                    if (Clocks.AvailableClocks.FirstOrDefault(x => x.transferTechnology.OEM_Hybrid_ClockType == (int)en_HybridDeviceTypes.Thermostat) != null)
                    {
                        OutputString = $"{Localization.ClockThermostat}";
                        outList.Add(new HybridDeviceTypeResult() { Label = OutputString, DescriptionLabel = $"{Localization.ClockThermostatDescription}", IntEnum = ((int)clockTypes.DeviceType << 8) });
                    }
                    break;
                case en_HybridDeviceTypes.Hygrostat:
                    if (Clocks.AvailableClocks.FirstOrDefault(x => x.transferTechnology.OEM_Hybrid_ClockType == (int)en_HybridDeviceTypes.Hygrostat) != null)
                    {
                        OutputString = $"{Localization.Hygrostat}";
                        outList.Add(new HybridDeviceTypeResult() { Label = OutputString, DescriptionLabel = $"{Localization.HygrostatDescription}", IntEnum = ((int)clockTypes.DeviceType << 8) });
                    }
                    break;
            }

            return outList;
        }

        /// <summary>
        /// Unit of the integer passed to ConvertIntTimeToStringTime.
        /// </summary>
        public enum en_TimeFormats
        {
            FROM_MILLISECONDS,
            FROM_SECONDS,
            FROM_MINUTES,
            FROM_HOURS
        }

        /// <summary>
        /// Layout of the text produced by ConvertIntTimeToStringTime.
        /// </summary>
        public enum en_TargetFormats
        {
            SECONDS,
            MINUTES_SECONDS,
            HOURS_MINUTES_SECONDS,
            MINUTES,
            HOURS_MINUTES
        }

        /// <summary>
        /// Formats a non-negative count in the given unit as clock text; the defaults read seconds
        /// and print minutes:seconds. Each specifier shows only its own component, so larger parts
        /// are dropped. For example, 3725 seconds is 1:02:05, which prints as 02:05 by default, as
        /// 01:02:05 with HOURS_MINUTES_SECONDS, and as 05 with SECONDS.
        /// </summary>
        public static string ConvertIntTimeToStringTime(int Time, 
            en_TimeFormats TimeBase = en_TimeFormats.FROM_SECONDS, 
            en_TargetFormats Target = en_TargetFormats.MINUTES_SECONDS)
        {
            // This placeholder is returned for negative input and is kept when Target matches no
            // case.
            string outputString = "--:--";
            TimeSpan ts = new TimeSpan();

            if (Time < 0)
                return outputString;

            // An unmatched TimeBase leaves ts at zero, which then prints as zeros in the chosen
            // layout.
            switch(TimeBase)
            {
                case (en_TimeFormats.FROM_MILLISECONDS):
                    ts = TimeSpan.FromMilliseconds(Time);
                    break;
                case (en_TimeFormats.FROM_SECONDS):
                    ts = TimeSpan.FromSeconds(Time);
                    break;
                case (en_TimeFormats.FROM_MINUTES):
                    ts = TimeSpan.FromMinutes(Time);
                    break;
                case (en_TimeFormats.FROM_HOURS):
                    ts = TimeSpan.FromHours(Time);
                    break;
            }

            switch(Target)
            {
                case (en_TargetFormats.SECONDS):
                    outputString = $"{ts.ToString("ss")}";
                    break;
                case (en_TargetFormats.MINUTES_SECONDS):
                    // The colons are quoted so the custom TimeSpan format treats them as literals.
                    outputString = $"{ts.ToString("mm':'ss")}";
                    break;
                case (en_TargetFormats.HOURS_MINUTES_SECONDS):
                    outputString = $"{ts.ToString("hh':'mm':'ss")}";
                    break;
                case (en_TargetFormats.MINUTES):
                    outputString = $"{ts.ToString("mm")}";
                    break;
                case (en_TargetFormats.HOURS_MINUTES):
                    outputString = $"{ts.ToString("hh':'mm")}";
                    break;
            }

            return outputString;
        }

        /// <summary>
        /// Turns a UART error code into a short fixed English message rather than a localized
        /// resource; codes without a case return an empty string.
        /// </summary>
        public static string DecodeErrorCodeToString(BLE_UART_COMMANDS.en_ErrorCodes ErrorCode)
        {
            string ErrorCodeString = string.Empty;

            switch (ErrorCode)
            {
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_BUSY):
                    ErrorCodeString = "Error: Busy";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_CRC):
                    ErrorCodeString = "wrong CRC";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_FAILED):
                    ErrorCodeString = "failed";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_INVALID_DATA):
                    ErrorCodeString = "invalid data";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_INVALID_LENGTH):
                    ErrorCodeString = "invalid length";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_INVALID_PARAM):
                    ErrorCodeString = "invalid paramater";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_INVALID_STATE):
                    ErrorCodeString = "invalid state";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_NOT_FOUND):
                    ErrorCodeString = "not found";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_NO_MEM):
                    ErrorCodeString = "no memory";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_TIMEOUT):
                    ErrorCodeString = "timeout";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_UNKNOWN_CMD):
                    ErrorCodeString = "unknown command";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_UNKNOWN_POST):
                    ErrorCodeString = "unknown post-command";
                    break;
                case (BLE_UART_COMMANDS.en_ErrorCodes.ERROR_UNKNOWN_TARGET):
                    ErrorCodeString = "unknown target";
                    break;
            }

            return ErrorCodeString;
        }
        /// <summary>
        /// Maps the output mode to its RC_Localization label; other values return null.
        /// </summary>
        public static string DecodeEnumOuputModesToString(RCOutputModeClass.en_OutputModes outputModes)
        {
            string DisplayOutputMode = null;
            switch (outputModes)
            {
                case (RCOutputModeClass.en_OutputModes.Rollladen):
                    DisplayOutputMode = AppLanguages.AppResources.RC_Localization.Localization.OutputMode_Rollladen;
                    break;
                case (RCOutputModeClass.en_OutputModes.Jalousie):
                    DisplayOutputMode = AppLanguages.AppResources.RC_Localization.Localization.OutputMode_Jalousie;
                    break;
            }
            return DisplayOutputMode;
        }
    }
}
