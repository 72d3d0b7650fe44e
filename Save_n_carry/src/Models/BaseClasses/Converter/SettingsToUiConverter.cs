/*
 * Builds the row objects that a remote-settings list view displays. Each factory fills in a
 * localized label, a settings key, a display string and a view-cell kind. Single-row factories
 * either format raw device integers themselves (degrees, a halved time-zone value, hh:mm:ss cycle
 * times) or pass the value to OptionsToUIConverter. Group factories return several rows in a fixed
 * order. CreateMultipleChannelVisibleAndTimeSwitchItems turns each climate-controller entry into
 * one RemoteSettingsList through CreateRegler, which appends six rows per channel. The class keeps
 * no fields of its own; CreateFactoryReset additionally reads the running application's resource
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Clocks;
using Save_n_carry.Models.Astro;
using Save_n_carry.Models.RemoteSettings;
using Xamarin.Forms;

namespace Save_n_carry.Models.BaseClasses.Converter
{
/// <summary>
/// Every factory builds and returns a new row or list on each call, so callers can change the
/// result without affecting other rows.
/// </summary>
public static class SettingsToUiConverter
{
    #region public

    #region Advanced_Settings_V2
    /// <summary>
    /// Summer/winter time row: the rule enum is turned into its display text by
    /// OptionsToUIConverter, and the row shows as a plain text cell.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_SummerTime(Plugin.Clocks.SummerTimes.en_SummerTimes summertimeRule)
    {

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextSommerWinter ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_SummerWinter,
            ItemValue = Models.Project.OptionsToUIConverter.DecodeEnumSommerWinterToString(summertimeRule),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
        };
    }

    /// <summary>
    /// Position-method row, built the same way as the summer-time row but with the position-method
    /// label and key.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_PosMethod(Plugin.Clocks.ClockPosMethods.en_PosMethods posMethod)
    {

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextPosMethod ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod,
            ItemValue = Models.Project.OptionsToUIConverter.DecodeEnumPosMethodToString(posMethod),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
        };
    }

    /// <summary>
    /// Looks up postcode entries by index and country and turns only the first match into a Country
    /// row followed by a Zip row. When the lookup returns null, the result is an empty list. A
    /// non-null result must hold at least one entry, because ElementAt(0) throws on an empty
    /// sequence.
    /// </summary>
    private static List<RemoteSettingsClass.RemoteSettings> Create_CountryAndZipItems(string Country, int ZIPIndex)
    {
        List<RemoteSettingsClass.RemoteSettings> ZIPItems = new List<RemoteSettingsClass.RemoteSettings>();

        List<PLZKoordinatenDatenbank.PLZKoordinaten>? PLZKoordianteItems = PLZKoordinatenDatenbank.GetPLZListForPLZStringAndCountry(ZIPIndex, Country);

        if (PLZKoordianteItems != null)
        {
            // The stored country abbreviation is converted to a country text before it becomes the
            // row value.
            ZIPItems.Add(Create_Country(PLZKoordinatenDatenbank.SetLandFromLaenderKuerzel(PLZKoordianteItems.ElementAt(0).Land)));
            ZIPItems.Add(Create_Zip(PLZKoordianteItems.ElementAt(0).PLZ));
        }

        return ZIPItems;
    }

    /// <summary>
    /// Country sub-row under the position method; it uses the secondary text cell, unlike the
    /// top-level rows.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_Country(string Country)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextLand ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_Country,
            ItemValue = Country,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
        };
    }

    /// <summary>
    /// Postcode sub-row; the string is shown exactly as passed, with no formatting.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_Zip(string ZIPString)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextPLZ ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_Zip,
            ItemValue = ZIPString,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
        };
    }

    /// <summary>
    /// The list is ordered latitude, longitude, time zone, which differs from the parameter order
    /// (longitude first), so callers that rely on row position must follow the list order.
    /// </summary>
    public static List<RemoteSettingsClass.RemoteSettings> Create_KoorindateItems(int Longitude, int Latitude, int GMT)
    {
        return new List<RemoteSettingsClass.RemoteSettings>
        { Create_Latitude(Latitude),
          Create_Longitude(Longitude),
          Create_TimeZone(GMT)
        };
    }

    /// <summary>
    /// Whole degrees only: 48 is shown as "48°" and -12 as "-12°".
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_Latitude(int Latitude)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextBreite ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_Latitude,
            ItemValue = string.Format("{0}°", Latitude),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
        };
    }

    /// <summary>
    /// Same formatting as latitude: 9 becomes "9°".
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_Longitude(int Longitude)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextLaenge ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_Longitude,
            ItemValue = string.Format("{0}°", Longitude),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
        };
    }

    /// <summary>
    /// The stored value is halved with integer division, which truncates toward zero: 7 gives "3h",
    /// 4 gives "2h" and -3 gives "-1h".
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_TimeZone(int GMT)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_TextGMT ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_TimeZone,
            ItemValue = string.Format("{0}h", GMT / 2),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
        };
    }

    /// <summary>
    /// External-input row; its value column shows the generic localized "Settings" text rather than
    /// a device value.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_ExtInput()
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.extInputLabel ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_ExtInput,
            ItemValue = AppLanguages.AppResources.Localization.Settings ?? "",
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
        };
    }

    /// <summary>
    /// Returns the morning row first and then the evening row.
    /// </summary>
    public static List<RemoteSettingsClass.RemoteSettings> Create_BlockingTimes(int BlockingMorning, int BlockingEvening)
    {
        return new List<RemoteSettingsClass.RemoteSettings>
       { Create_BlockingTime_Morning(BlockingMorning),
           Create_BlockingTime_Evening(BlockingEvening)
       };
    }

    /// <summary>
    /// The integer is formatted by ConvertRCOptionsIntToString; the option enum passed alongside it
    /// selects which formatting rule applies.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_BlockingTime_Morning(int BlockingMorning)
    {

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.SperrzeitMorgens ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_NotEarlierThan,
            ItemValue = Models.Project.OptionsToUIConverter.ConvertRCOptionsIntToString(BlockingMorning, ClockOptions.RCOptionsEnum.AbfahrZeitpunktFruehSperre),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
        };
    }

    /// <summary>
    /// Same as the morning row but uses the late-blocking option enum and the not-later-than key.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_BlockingTime_Evening(int BlockingEvening)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.SperrzeitAbends ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_NotLaterThan,
            ItemValue = Models.Project.OptionsToUIConverter.ConvertRCOptionsIntToString(BlockingEvening, ClockOptions.RCOptionsEnum.AbfahrZeitpunktSpaetSperre),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
        };
    }

    /// <summary>
    /// Run-time row; the number is formatted under the run-time option enum.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_RunTime(int RunTime)
    {

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.AbfahrDauer ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_Runtime,
            ItemValue = Models.Project.OptionsToUIConverter.ConvertRCOptionsIntToString(RunTime, ClockOptions.RCOptionsEnum.AbfahrDauer),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
        };
    }

    /// <summary>
    /// Return-impulse row; the number is formatted under the return-impulse option enum.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_ReturnImpuls(int ReturnImpuls)
    {

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.RueckfahrImpuls ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_ReturnImpuls,
            ItemValue = Models.Project.OptionsToUIConverter.ConvertRCOptionsIntToString(ReturnImpuls, ClockOptions.RCOptionsEnum.RueckfahrImpuls),
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,

        };
    }

    /// <summary>
    /// Output-mode row; a null decode result is replaced by an empty string before display.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings Create_RC_OutputMode(
        Plugin.Clocks.RCOutputModeClass.en_OutputModes OutputMode)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.OutputModeLabel ?? "",
            ItemSettings = RemoteSettingsClass.en_Settings.en_Outputfunction,
            ItemValue = Models.Project.OptionsToUIConverter.DecodeEnumOuputModesToString(OutputMode) ?? "",
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
        };

    }
    #endregion Advanced_Settings_V2

    /// <summary>
    /// Builds the on/off switch row for one of four cycles. The label is chosen from the cycle
    /// number, but ItemSettings keeps whatever value was passed in.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateCylce_X(RemoteSettingsClass.en_Settings Cycle_No, bool IsCycle_Active)
    {
        string CycleText = string.Empty;

        switch (Cycle_No)
        {
            case RemoteSettingsClass.en_Settings.en_Cycle_1:
            // Any settings value that is not a cycle shares this branch, so it gets the cycle 1
            // label while keeping its own key.
            default:
                CycleText = AppLanguages.AppResources.Localization.SchaltzeitFunktion_Zyklus1 ?? "";
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_2:
                CycleText = AppLanguages.AppResources.Localization.SchaltzeitFunktion_Zyklus2 ?? "";
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_3:
                CycleText = AppLanguages.AppResources.Localization.SchaltzeitFunktion_Zyklus3 ?? "";
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_4:
                CycleText = AppLanguages.AppResources.Localization.SchaltzeitFunktion_Zyklus4 ?? "";
                break;
        }

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = CycleText,
            ItemSettings = Cycle_No,
            IsSwitchToggeld = IsCycle_Active,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCycleSwitchCell
        };
    }

    /// <summary>
    /// Builds the editable pulse-duration row for a cycle. The three time parts are joined into
    /// hh:mm:ss, and the cycle number is mapped to its pulse key.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateCycle_x_Pulse(RemoteSettingsClass.en_Settings Cycle_No, int Hours, int Minutes, int Seconds)
    {
        // The label spans three lines: the pulse caption, "00:00:01 -", and "09:59:59". C#
        // concatenation treats a null caption as empty.
        string Label = AppLanguages.AppResources.Localization.Puls_Label + "\n" + "00:00:01" + " -\n" + "09:59:59";
        RemoteSettingsClass.en_Settings CycleItem;
        string CycleValue = "00:00:01";

        switch (Cycle_No)
        {
            case RemoteSettingsClass.en_Settings.en_Cycle_1:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle1_Pulse;
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_2:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle2_Pulse;
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_3:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle3_Pulse;
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_4:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle4_Pulse;
                break;
            // Unknown cycle values fall back to the cycle 1 pulse key.
            default:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle1_Pulse;
                break;
        }

        // This replaces the initial "00:00:01" in every case, so the returned value always comes
        // from the arguments.
        CycleValue = ConvertCycleValueToString(Hours, Minutes, Seconds);

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = Label,
            ItemSettings = CycleItem,
            ItemValue = CycleValue,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCycleEntryCell
        };
    }

    /// <summary>
    /// Mirror of the pulse builder that uses the pause caption and the per-cycle pause keys.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateCycle_x_Pause(RemoteSettingsClass.en_Settings Cycle_No, int Hours, int Minutes, int Seconds)
    {
        string Label = AppLanguages.AppResources.Localization.Pause_Label + "\n" + "00:00:01" + " -\n" + "09:59:59";
        RemoteSettingsClass.en_Settings CycleItem;
        string CycleValue = "00:00:01";

        switch (Cycle_No)
        {
            case RemoteSettingsClass.en_Settings.en_Cycle_1:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle1_Pause;
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_2:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle2_Pause;
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_3:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle3_Pause;
                break;
            case RemoteSettingsClass.en_Settings.en_Cycle_4:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle4_Pause;
                break;
            // Unknown cycle values fall back to the cycle 1 pause key.
            default:
                CycleItem = RemoteSettingsClass.en_Settings.en_Cycle1_Pause;
                break;
        }

        CycleValue = ConvertCycleValueToString(Hours, Minutes, Seconds);

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = Label,
            ItemSettings = CycleItem,
            ItemValue = CycleValue,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCycleEntryCell
        };
    }

    /// <summary>
    /// Each part is only padded to at least two digits: (1, 5, 9) gives "01:05:09" and (0, 0, 0)
    /// gives "00:00:00". Larger values keep all their digits, so 125 minutes prints as "125", and a
    /// negative part such as -5 prints as "-05".
    /// </summary>
    static string ConvertCycleValueToString(int Hours, int Minutes, int Seconds)
    {
        return $"{Hours:00}" + ":" + $"{Minutes:00}" + ":" + $"{Seconds:00}";
    }

    /// <summary>
    /// The pin is placed in ItemValue exactly as given; this method does no formatting or masking.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreatePinCode(string PinCode)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.PinCode ?? "",
            ItemValue = PinCode,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_PinCode
        };
    }

    /// <summary>
    /// Switching-program entry row with a label only and no value. Unlike most rows here, its label
    /// is not null-coalesced.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateSchaltprogramm()
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.Schaltprogramm,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_Project
        };
    }

    /// <summary>
    /// Device-number row that shows the technical device name as given.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateTechnicalName(string currentDeviceName)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.DeviceNumber ?? "",
            ItemValue = currentDeviceName,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_technicalName
        };
    }

    /// <summary>
    /// User-editable device-name row.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateFriendlyName(string FriendlyName)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.Gerätename ?? "",
            ItemValue = FriendlyName,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_friendlyName
        };
    }

    /// <summary>
    /// Factory-reset row, drawn in the theme's secondary accent colour. It needs
    /// Application.Current and its resources to be loaded and must contain a Color under that key;
    /// otherwise the lookup or the cast throws.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateFactoryReset()
    {
        Color Color = (Color)Application.Current!.Resources!["SecondaryAccentColor"]!;
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Options.Localization.Options_FactoryReset ?? "",
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_FactoryReset,
            ItemLabelColor = Color
        };
    }

    /// <summary>
    /// The revision number is shown as plain digits next to a second "Update" value in a two-value
    /// cell. The first value is laid out with start-and-expand alignment.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateSoftwareRevision(int SoftwareRevision)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.SoftwareRevisionLabel + ":",
            ItemValue = string.Format("{0}", SoftwareRevision),
            SecondItemValue = AppLanguages.AppResources.Localization.Update ?? "",
            ItemValue_Alignment = Models.Converter.MyLayoutOptions.en_StartAndExpand,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTwoValuesTextCell,
            ItemSettings = RemoteSettingsClass.en_Settings.en_SoftwareRevision
        };
    }

    /// <summary>
    /// Navigation row that leads to the advanced settings; it has a label and key but no value.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateAdvancedSettingsButton()
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.BT_Remote_AdvancedSettings,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_AdvancedSettings
        };
    }

    /// <summary>
    /// Produces one RemoteSettingsList per controller entry, in input order. An empty input gives
    /// an empty result; each group holds six rows, as built by CreateRegler.
    /// </summary>
    public static List<RemoteSettingsClass.RemoteSettingsList> CreateMultipleChannelVisibleAndTimeSwitchItems(List<BaseClasses.Properties.ClimateRemoteSettingsClass> list)
    {
        List<RemoteSettingsClass.RemoteSettingsList> RemoteSettingsList = new();

        list.ForEach(ListItem =>
        {
            RemoteSettingsList.Add(CreateRegler(ListItem.reglerTypes, ListItem.Headline, ListItem.ChannelData, ListItem.IsSWTActive));
        });

        return RemoteSettingsList;
    }
    #endregion

    #region Private
    /// <summary>
    /// Assembles one controller's group. The rows are added in this order: headline, channel name,
    /// visibility switch, time-program link, program-active switch, separator. Row position in the
    /// group therefore follows this sequence.
    /// </summary>
    private static RemoteSettingsClass.RemoteSettingsList CreateRegler(BaseClasses.Properties.ClimateControlReglerTypes reglerType, string Headline, BTDatabase.BT_Device_db.bt_device_ChannelSettings Data, bool IsSWT_Active = false)
    {
        RemoteSettingsClass.RemoteSettingsList settingsList = new RemoteSettingsClass.RemoteSettingsList();

        // Convert the byte to a char
        byte[] letters = { (byte)'A' };
        // The channel number is added to the byte 65 ('A'), so channel 0 becomes "A" and channel 2
        // becomes "C". Byte addition wraps past 255, and ASCIIEncoding shows any byte above 127 as
        // '?', so channel numbers of 63 or more do not produce letters.
        letters[0] += (byte)Data.Channel;
        string Channel = new System.Text.ASCIIEncoding().GetString(letters);

        //The headline
        settingsList.Add(CreateHeadline(Headline));

        //The Name of the channel
        settingsList.Add(CreateChannelName(Channel, Data));

        //Channel Active
        settingsList.Add(CreateChannelVisibility(Data, reglerType));

        //Item to open the Temperatur-/Humidity setting
        settingsList.Add(CreateSwitchingTimeItem(Channel, reglerType));

        //Item to open the Temperatur-/Humidity setting Active Item
        settingsList.Add(CreateSwitchingTimeActiveItem(IsSWT_Active, reglerType));

        //The seperator
        settingsList.Add(CreateSeperator());

        return settingsList;
    }

    /// <summary>
    /// Separator row that carries only its view kind, with no label or key.
    /// </summary>
    private static RemoteSettingsClass.RemoteSettings CreateSeperator()
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_Seperator
        };
    }

    /// <summary>
    /// Builds the switch that turns the channel's time program on or off. The label uses the OEM
    /// button colour when the program is active and the disable colour when it is not.
    /// </summary>
    public static RemoteSettingsClass.RemoteSettings CreateSwitchingTimeActiveItem(bool IsSWT_Active, BaseClasses.Properties.ClimateControlReglerTypes reglerType)
    {

        Color itemLabelColor = Models.Project.OEMModel.DisableColor;

        if (IsSWT_Active == true)
        {
            itemLabelColor = Models.Project.OEMModel.GetColorFromString(Models.Project.OEMModel.ButtonTextOEMColor);
        }

        // Convert the controller type to its specific settings enum.
        RemoteSettingsClass.en_Settings settingsEnum = RemoteSettingsClass.en_Settings.en_SWTTemperatur_Active;

        // Temperature is the default, so any controller type other than humidity gets the
        // temperature key.
        switch (reglerType)
        {
            case BaseClasses.Properties.ClimateControlReglerTypes.en_Temperaturregler:
                settingsEnum = RemoteSettingsClass.en_Settings.en_SWTTemperatur_Active;
                break;

            case BaseClasses.Properties.ClimateControlReglerTypes.en_Feuchteregler:
                settingsEnum = RemoteSettingsClass.en_Settings.en_SWTHumidity_Active;
                break;
        }

        RemoteSettingsClass.RemoteSettings SwitchActiveItem = new()
        {
            ItemLabel = AppLanguages.AppResources.Localization.Aktiv_Label ?? "",
            ItemLabelColor = itemLabelColor,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyOpertingModeCellView,
            ItemSettings = settingsEnum,
            IsSwitchToggeld = IsSWT_Active
        };

        // The handler is attached to the newly created row, so each call subscribes exactly once
        // to that row only.
        SwitchActiveItem.SwitchToggledChanged += SwitchActiveItem_SwitchToggledChanged;

        return SwitchActiveItem;
    }

    /// <summary>
    /// Empty body: a toggle of the active switch causes no action inside this class.
    /// </summary>
    private static void SwitchActiveItem_SwitchToggledChanged(object? sender, EventArgs e)
    {
    }

    /// <summary>
    /// Link row that opens the controller's time program. Its label reads like
    /// "&lt;TimeProgramm&gt; &lt;Kanal&gt; C", using the channel letter built in CreateRegler.
    /// </summary>
    private static RemoteSettingsClass.RemoteSettings CreateSwitchingTimeItem(string Channel, BaseClasses.Properties.ClimateControlReglerTypes reglerType)
    {

        // Convert the controller type to its specific settings enum.
        RemoteSettingsClass.en_Settings settingsEnum = RemoteSettingsClass.en_Settings.en_ProjectTemperature;

        // As in the other controller mappings, any type that is not humidity falls back to the
        // temperature program key.
        switch (reglerType)
        {
            case BaseClasses.Properties.ClimateControlReglerTypes.en_Temperaturregler:
                settingsEnum = RemoteSettingsClass.en_Settings.en_ProjectTemperature;
                break;

            case BaseClasses.Properties.ClimateControlReglerTypes.en_Feuchteregler:
                settingsEnum = RemoteSettingsClass.en_Settings.en_ProjectHumidity;
                break;

        };

        RemoteSettingsClass.RemoteSettings Item = new()
        {
            ItemLabel = AppLanguages.AppResources.Localization.TimeProgramm + " " + AppLanguages.AppResources.Localization.Kanal + " " + Channel,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = settingsEnum
        };

        return Item;
    }

    /// <summary>
    /// Visibility switch whose state and label colour follow the channel's active flag: the OEM
    /// button colour when active and the disable colour otherwise.
    /// </summary>
    private static RemoteSettingsClass.RemoteSettings CreateChannelVisibility(BTDatabase.BT_Device_db.bt_device_ChannelSettings data, BaseClasses.Properties.ClimateControlReglerTypes reglerType)
    {
        Color itemLabelColor = Models.Project.OEMModel.DisableColor;

        if (data.ChannelActiveState == true)
        {
            itemLabelColor = Models.Project.OEMModel.GetColorFromString(Models.Project.OEMModel.ButtonTextOEMColor);
        }

        // Convert the controller type to its specific settings enum.
        RemoteSettingsClass.en_Settings settingsEnum = RemoteSettingsClass.en_Settings.en_ClimateTempVisibility;

        // Humidity controllers get the humidity visibility key; all other types keep the
        // temperature key.
        switch (reglerType)
        {
            case BaseClasses.Properties.ClimateControlReglerTypes.en_Temperaturregler:
                settingsEnum = RemoteSettingsClass.en_Settings.en_ClimateTempVisibility;
                break;

            case BaseClasses.Properties.ClimateControlReglerTypes.en_Feuchteregler:
                settingsEnum = RemoteSettingsClass.en_Settings.en_ClimateHumidityVisibility;
                break;

        };

        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.BT_Remote_Sichtbar ?? "",
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySwitchCellView,
            ItemSettings = settingsEnum,
            Channel = data.Channel,
            IsSwitchToggeld = data.ChannelActiveState,
            ItemLabelColor = itemLabelColor
        };
    }

    /// <summary>
    /// Channel-name row: the label shows the channel letter, the value shows the user's name for
    /// the channel, and a missing name is displayed as empty.
    /// </summary>
    private static RemoteSettingsClass.RemoteSettings CreateChannelName(string Channel, BTDatabase.BT_Device_db.bt_device_ChannelSettings data)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = AppLanguages.AppResources.Localization.Kanal + " " + Channel,
            ItemValue = data.User_ChannelName ?? "",
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
            ItemSettings = RemoteSettingsClass.en_Settings.en_ChannelFriendlyName,
            Channel = data.Channel
        };
    }

    /// <summary>
    /// Centred headline row at the top of each controller group; it sets only the label and the
    /// view kind.
    /// </summary>
    private static RemoteSettingsClass.RemoteSettings CreateHeadline(string Headline)
    {
        return new RemoteSettingsClass.RemoteSettings()
        {
            ItemLabel = Headline,
            ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCenteredHeadline
        };
    }

    #endregion
}
}
