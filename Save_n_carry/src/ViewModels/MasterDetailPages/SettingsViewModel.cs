// Written for this repo (the class was missing): the view model of SettingsPage for a project. It lists the
// clock's settings and options as RemoteSettings rows (StandardSettingsHelper builds most of them) and writes
// what the user taps, toggles or types into the project. Models/BaseClasses/ViewModels/SettingsViewModel is
// the other variant, used only while the base-class test is active.
using Plugin.Clocks;
using Save_n_carry.Models;
using Save_n_carry.Models.Astro;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.MasterDetailPages;
using Save_n_carry.Views.RCPopUpPages;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Save_n_carry.Models.Helper.CustomListClass;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    /// <summary>
    /// Keeps one project and builds two grouped lists, Settings then Options, from what the clock
    /// reports as available. Each tap, toggle or typed value is written into the project and
    /// SWTListChangeEvent is raised afterwards.
    /// </summary>
    public class SettingsViewModel
    {
        /// <summary>
        /// Raised after every change, so the project page can redraw its switching times.
        /// </summary>
        public event EventHandler SWTListChangeEvent;

        /// <summary>
        /// Stays null when the parameterless constructor is used; OnAppearing and
        /// DoActionForSelectedItem then return at once, so the page shows an empty list.
        /// </summary>
        private UserProject project;
        /// <summary>
        /// Only passed on to the external-input page, together with IsRemote.
        /// </summary>
        private BLEDevice BLEDevice;
        private bool IsRemote;
        /// <summary>
        /// Set while a choice awaits the user. A second row tapped meanwhile is ignored rather than
        /// opening another choice on top.
        /// </summary>
        private bool IsUserChoiceOpen;

        /// <summary>
        /// Only the home button is wired, in the parameterless constructor; send and settings stay
        /// hidden.
        /// </summary>
        public ButtonBarClass ButtonBar { get; } = new ButtonBarClass() { IsSendButtonVisible = false, IsSettingsButtonVisible = false };

        public DebugWindowClass DebugWindow { get; } = new DebugWindowClass();

        /// <summary>
        /// The same collection is cleared and refilled by OnAppearing, so a bound list view keeps
        /// its source while the rows are replaced.
        /// </summary>
        public ObservableCollection<RemoteSettingsList> SettingsList { get; } = new ObservableCollection<RemoteSettingsList>();

        private RemoteSettings _SelectedItem;
        public RemoteSettings SelectedItem
        {
            get { return _SelectedItem; }
            // Raises no change notification itself. A non-null row starts the async action and the
            // setter returns before the user has chosen anything.
            set
            {
                _SelectedItem = value;
                if (value != null)
                {
                    DoActionForSelectedItem(value);
                }
            }
        }

        public SettingsViewModel()
        {
            // Runs for both constructors, because the other one chains to this one.
            ButtonBar.HomeTapped = new Command(() => GoBackToHomePageClass.GoBackToHomePage());
        }

        /// <summary>
        /// Only stores its arguments; the list is built later, by OnAppearing.
        /// </summary>
        public SettingsViewModel(UserProject project, BLEDevice bLEDevice, bool IsRemote) : this()
        {
            this.project = project;
            BLEDevice = bLEDevice;
            this.IsRemote = IsRemote;
        }

        /// <summary>
        /// Builds the list again, so values changed on a page opened from here are shown.
        /// </summary>
        public void OnAppearing()
        {
            // SettingsList is left as it was, not cleared.
            if (project == null)
            {
                return;
            }

            // Two objects are read. clockOptions tells which rows the clock offers and also holds
            // values such as display light, blocking, run time and output mode. options holds
            // summer time, language, position, random and the cycles.
            ClockOptions clockOptions = project.ClockSettings.clockOptions;
            Optionen options = project.ClockOptions;

            // A null resource string becomes an empty group name.
            RemoteSettingsList settings = new RemoteSettingsList() { GroupName = AppLanguages.AppResources.Localization.Settings ?? "" };
            // The null-conditional Count gives null for a missing list, and null > 0 is false, so
            // the row is skipped rather than throwing.
            if (clockOptions.summerTimes?.Count > 0)
            {
                settings.Add(StandardSettingsHelper.Create_SummerTime(options.SummerTime));
            }
            if (clockOptions.IsLanguageAvailable && clockOptions.clockLanguages?.Count > 0)
            {
                settings.Add(CreateItem(AppLanguages.AppResources.Options.Localization.Options_TextUhrensprache, en_Settings.en_ClockLanguage, OptionsToUIConverter.DecodeEnumLanguageToString(options.Language)));
            }
            if (clockOptions.posMethods?.Count > 0)
            {
                settings.Add(StandardSettingsHelper.Create_PosMethod(options.PosMethod));
                // Country and postcode rows appear only for this method; every other method shows
                // the coordinate rows instead.
                if (options.PosMethod == ClockPosMethods.en_PosMethods.CountryAndZip)
                {
                    // A read keeps the table's two-letter code; it is shown by its name.
                    string country = options.Country?.Length == 2 ? PLZKoordinatenDatenbank.SetLandFromLaenderKuerzel(options.Country) : options.Country;
                    settings.Add(CreateItem(AppLanguages.AppResources.Options.Localization.Options_TextLand, en_Settings.en_PosMethod_Country, country, en_RemoteSettingsViews.en_MySecondaryTextCell));
                    settings.Add(CreateItem(AppLanguages.AppResources.Options.Localization.Options_TextPLZ, en_Settings.en_PosMethod_Zip, options.ZIPString, en_RemoteSettingsViews.en_MySecondaryTextCell));
                }
                else
                {
                    // ForEach means the helper hands back a List; its items go into the Settings
                    // group in the order given.
                    StandardSettingsHelper.Create_KoorindateItems(options.Latitude, options.Longitude, options.GMT).ForEach(settings.Add);
                }
            }
            if (clockOptions.DisplaybeleuchtungAvailable)
            {
                settings.Add(CreateItem(AppLanguages.AppResources.RC_Localization.Localization.DisplayBeleuchtung, en_Settings.en_DisplayLightTime, OptionsToUIConverter.ConvertRCOptionsIntToString(clockOptions.DisplayBeleuchtungTime, ClockOptions.RCOptionsEnum.Displaybeleuchtung)));
            }

            RemoteSettingsList optionsList = new RemoteSettingsList() { GroupName = AppLanguages.AppResources.Localization.Headline_Options ?? "" };
            // The random row appears if either source offers it: the option flag or the clock's
            // switching functions.
            if (clockOptions.IsRandomAvailable || project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Random))
            {
                RemoteSettings random = CreateItem(AppLanguages.AppResources.Localization.Label_Zufallsfunktion, en_Settings.en_RandomActive, null, en_RemoteSettingsViews.en_MyRandomCellView);
                random.IsSwitchToggeld = options.Random;
                // Writes the switch straight into options without rebuilding the list; only the
                // event tells the project page.
                random.SwitchToggledChanged += (s, e) => { options.Random = random.IsSwitchToggeld; SWTListChangeEvent?.Invoke(this, EventArgs.Empty); };
                optionsList.Add(random);
            }
            // Cycle numbers 1 to 4 are offset from ZYKLUS1 and ZUSATZ_ZYKLUS1. For example, cycle
            // 3 checks ZYKLUS1 + 2 and ZUSATZ_ZYKLUS1 + 2.
            for (int cycleNo = 1; cycleNo <= 4; cycleNo++)
            {
                if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.ZYKLUS1 + cycleNo - 1)
                    || project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1 + cycleNo - 1))
                {
                    AddCycleItems(optionsList, cycleNo);
                }
            }
            if (clockOptions.IsAstroBlockingAvailable)
            {
                // The morning and evening rows are added in the order the helper returns them.
                StandardSettingsHelper.Create_BlockingTimes(clockOptions.SperrzeitMorgens, clockOptions.SperrzeitAbends).ForEach(optionsList.Add);
            }
            if (clockOptions.IsAbfahrdauerAvailable)
            {
                optionsList.Add(StandardSettingsHelper.Create_RunTime(clockOptions.AbfahrdauerTime));
            }
            if (clockOptions.IsRueckfahrImpulsAvailable)
            {
                optionsList.Add(StandardSettingsHelper.Create_ReturnImpuls(clockOptions.RückfahrimpulsTime));
            }
            // A single mode leaves nothing to choose, so the row needs at least two.
            // AvailableOutputModes is used without a null check.
            if (clockOptions.AvailableOutputModes.Count > 1)
            {
                optionsList.Add(StandardSettingsHelper.Create_RC_OutputMode(clockOptions.RCOutputMode));
            }
            if (clockOptions.IsExternalInputAvailable)
            {
                optionsList.Add(StandardSettingsHelper.Create_ExtInput());
            }

            // The rows built before are dropped here, and the handlers attached to them go with
            // them.
            SettingsList.Clear();
            SettingsList.Add(settings);
            SettingsList.Add(optionsList);
        }

        /// <summary>
        /// Null label or value text becomes "", so cells never bind to null; the view defaults to a
        /// plain text cell.
        /// </summary>
        private static RemoteSettings CreateItem(string Label, en_Settings Setting, string Value, en_RemoteSettingsViews View = en_RemoteSettingsViews.en_MyTextCellView)
        {
            return new RemoteSettings() { ItemLabel = Label ?? "", ItemSettings = Setting, ItemValue = Value ?? "", ViewItem = View };
        }

        #region Cycles
        /// <summary>
        /// The cycle's switch, and while it is on, its pulse and pause entries (hh:mm:ss).
        /// </summary>
        private void AddCycleItems(RemoteSettingsList List, int CycleNo)
        {
            // Read once to decide which rows to show. The toggle handler reads it again, so it
            // starts from the project's current pulse and pause.
            Optionen.ZyklusStruct cycle = GetCycle(CycleNo);
            RemoteSettings cycleSwitch = StandardSettingsHelper.CreateCylce_X(CycleNo, cycle.Aktiv);
            cycleSwitch.SwitchToggledChanged += (s, e) =>
            {
                Optionen.ZyklusStruct changedCycle = GetCycle(CycleNo);
                // Changed, then written back through SetCycle, so the project gets the new state
                // however GetCycle hands the cycle out.
                changedCycle.Aktiv = cycleSwitch.IsSwitchToggeld;
                SetCycle(CycleNo, changedCycle);
                // A rebuild is needed because the pulse and pause rows exist only while the cycle
                // is on.
                OnAppearing();
                SWTListChangeEvent?.Invoke(this, EventArgs.Empty);
            };
            List.Add(cycleSwitch);

            // An inactive cycle shows just its switch.
            if (!cycle.Aktiv)
            {
                return;
            }

            // For example, a pulse of 90 seconds shows as "00:01:30".
            RemoteSettings pulse = StandardSettingsHelper.CreateCycle_x_Pulse(CycleNo, ConvertCycleTime(cycle.Puls));
            RemoteSettings pause = StandardSettingsHelper.CreateCycle_x_Pause(CycleNo, ConvertCycleTime(cycle.Pause));
            // Each handler is called for every property of its row; CycleEntryChanged keeps only
            // ItemValue.
            pulse.PropertyChanged += (s, e) => CycleEntryChanged(pulse, CycleNo, true, e);
            pause.PropertyChanged += (s, e) => CycleEntryChanged(pause, CycleNo, false, e);
            List.Add(pulse);
            List.Add(pause);
        }

        private static string ConvertCycleTime(Optionen.ZyklusStruct.TimeStruct Time)
        {
            // The hh specifier gives only the hours part of the TimeSpan, next to minutes and
            // seconds.
            return TimeSpan.FromSeconds(Time.TimeInSeconds).ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// A typed value is taken once the entry's behavior reports it valid. The entry's binding sets ItemValue
        /// before the behavior judges the text, so the value is looked at once that is done.
        /// </summary>
        private void CycleEntryChanged(RemoteSettings Item, int CycleNo, bool IsPulse, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RemoteSettings.ItemValue))
            {
                // The save is queued, not run now, so it runs after the current notification has
                // been handled.
                Device.BeginInvokeOnMainThread(() => SaveCycleEntry(Item, CycleNo, IsPulse));
            }
        }

        private void SaveCycleEntry(RemoteSettings Item, int CycleNo, bool IsPulse)
        {
            // Invalid or unparsable text leaves the project as it was. For example, "00:01:30"
            // parses to 90 seconds.
            if (!Item.IsEntryValid || !TimeSpan.TryParse(Item.ItemValue, out TimeSpan time))
            {
                return;
            }

            Optionen.ZyklusStruct cycle = GetCycle(CycleNo);
            if (IsPulse)
            {
                // The cast drops fractions of a second. For example, "00:00:01.7" is stored as 1
                // second.
                cycle.Puls = new Optionen.ZyklusStruct.TimeStruct((int)time.TotalSeconds);
            }
            else
            {
                cycle.Pause = new Optionen.ZyklusStruct.TimeStruct((int)time.TotalSeconds);
            }
            SetCycle(CycleNo, cycle);
            // No rebuild follows, unlike the switch, so the row being typed into is not replaced
            // while the user types.
            SWTListChangeEvent?.Invoke(this, EventArgs.Empty);
        }

        private Optionen.ZyklusStruct GetCycle(int CycleNo)
        {
            // Any number other than 2, 3 or 4 falls to Cycle1; SetCycle maps the numbers the same
            // way, so reads and writes meet.
            switch (CycleNo)
            {
                case 2: return project.ClockOptions.Cycle2;
                case 3: return project.ClockOptions.Cycle3;
                case 4: return project.ClockOptions.Cycle4;
                default: return project.ClockOptions.Cycle1;
            }
        }

        private void SetCycle(int CycleNo, Optionen.ZyklusStruct Cycle)
        {
            switch (CycleNo)
            {
                case 2: project.ClockOptions.Cycle2 = Cycle; break;
                case 3: project.ClockOptions.Cycle3 = Cycle; break;
                case 4: project.ClockOptions.Cycle4 = Cycle; break;
                default: project.ClockOptions.Cycle1 = Cycle; break;
            }
        }
        #endregion Cycles

        /// <summary>
        /// Opens the choice for the tapped row; one choice at a time. Rows without an action (switches, entries)
        /// are left alone.
        /// </summary>
        private async void DoActionForSelectedItem(RemoteSettings Item)
        {
            // Also returns when called with no project, so no choice opens.
            if (project == null || IsUserChoiceOpen)
            {
                return;
            }

            IsUserChoiceOpen = true;
            // The flag is cleared only after the awaited choice finishes, whatever it returns.
            bool IsChanged = await ChangeSetting(Item);
            IsUserChoiceOpen = false;

            // A cancelled or refused change rebuilds nothing and raises nothing.
            if (IsChanged)
            {
                OnAppearing();
                SWTListChangeEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The postcode's index, coordinates and time zone; false without one.
        /// </summary>
        private static bool TakeZip(Optionen options, PLZKoordinatenDatenbank.PLZKoordinaten zip)
        {
            // A null entry is the missing-postcode case; options then stay untouched.
            if (zip == null)
                return false;
            options.ZIPString = zip.PLZ;
            options.ZIPIndex = zip.PLZIndex;
            options.Latitude = zip.Breite;
            options.Longitude = zip.Laenge;
            options.GMT = zip.GMT;
            return true;
        }

        /// <summary>
        /// Returns true only when a value was written into the project. Cancelling, a GPS reading
        /// without a fix, a missing postcode and the external-input page all give false.
        /// </summary>
        private async Task<bool> ChangeSetting(RemoteSettings Item)
        {
            ClockOptions clockOptions = project.ClockSettings.clockOptions;
            Optionen options = project.ClockOptions;
            Views.Item choice;
            string value;

            switch (Item.ItemSettings)
            {
                case en_Settings.en_SummerWinter:
                    choice = await UserChoiceActions<SummerTimes.en_SummerTimes>.WaitForItemChoose(Item.ItemLabel, clockOptions.summerTimes, OptionsToUIConverter.DecodeEnumSommerWinterToString, Item.ItemValue);
                    // A null choice, or one without an object, counts as cancelled.
                    if (choice?.ObjectOfItem == null)
                        return false;
                    options.SummerTime = (SummerTimes.en_SummerTimes)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_ClockLanguage:
                    choice = await UserChoiceActions<ClockLanguages.en_Languages>.WaitForItemChoose(Item.ItemLabel, clockOptions.clockLanguages, OptionsToUIConverter.DecodeEnumLanguageToString, Item.ItemValue);
                    if (choice?.ObjectOfItem == null)
                        return false;
                    options.Language = (ClockLanguages.en_Languages)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_PosMethod:
                    choice = await UserChoiceActions<ClockPosMethods.en_PosMethods>.WaitForItemChoose(Item.ItemLabel, clockOptions.posMethods, OptionsToUIConverter.DecodeEnumPosMethodToString, Item.ItemValue);
                    if (choice?.ObjectOfItem == null)
                        return false;
                    // GPS: the coordinates and time zone (half hours) of the phone's position; without a fix the
                    // method stays.
                    if ((ClockPosMethods.en_PosMethods)choice.ObjectOfItem == ClockPosMethods.en_PosMethods.Coordinates_GPS)
                    {
                        // The position is read before PosMethod is set. A reading without a fix
                        // therefore leaves both the method and the coordinates unchanged.
                        GPSData gps = await GPSHelper.GetGPSData();
                        if (!gps.IsVaild)
                            return false;
                        options.Latitude = gps.Latitude;
                        options.Longitude = gps.Longitude;
                        options.GMT = gps.GMT;
                    }
                    options.PosMethod = (ClockPosMethods.en_PosMethods)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_PosMethod_Country:
                    // The countries of the loaded table are offered; if none is loaded,
                    // PLZLaenderV19List is used.
                    choice = await UserChoiceActions<string>.WaitForItemChoose(Item.ItemLabel, PLZKoordinatenDatenbank.CurrentPLZLanderList ?? PLZKoordinatenDatenbank.PLZLaenderV19.PLZLaenderV19List, x => x, Item.ItemValue);
                    // With plain strings the chosen country is read from ItemText, not from
                    // ObjectOfItem.
                    if (choice?.ItemText == null)
                        return false;
                    // The new country's first postcode, as the Postcode list offers it; a country without one is
                    // not taken.
                    if (PLZKoordinatenDatenbank.CurrentPLZLanderList == null)
                        PLZKoordinatenDatenbank.LoadPLZTable();
                    // Country is set only after a postcode was taken, so a failed lookup changes
                    // neither the country nor the position.
                    if (!TakeZip(options, PLZKoordinatenDatenbank.GetPLZKoordinatenListeforLand(choice.ItemText).FirstOrDefault()))
                        return false;
                    options.Country = choice.ItemText;
                    return true;

                case en_Settings.en_PosMethod_Zip:
                    // The app's own table, unless a device's was read.
                    if (PLZKoordinatenDatenbank.CurrentPLZLanderList == null)
                        PLZKoordinatenDatenbank.LoadPLZTable();
                    // Looked up by the stored Country, which is the value shown on the country
                    // row.
                    var zipList = PLZKoordinatenDatenbank.GetPLZKoordinatenListeforLand(options.Country);
                    choice = await UserChoiceActions<PLZKoordinatenDatenbank.PLZKoordinaten>.WaitForItemChoose(Item.ItemLabel, zipList, x => x.PLZ, Item.ItemValue);
                    // A cancelled choice gives null text, which matches no row that has a
                    // postcode. TakeZip then gets null and returns false.
                    return TakeZip(options, zipList.FirstOrDefault(x => x.PLZ == choice?.ItemText));

                case en_Settings.en_PosMethod_Latitude:
                    // The current latitude travels as the IntEnum of the starting item, and the
                    // chosen ObjectOfItem is cast back to int.
                    choice = await UserChoiceActions<CustomDisplayActionList>.AwaitForUserChoice(Item.ItemLabel, PLZKoordinatenDatenbank.BreiteAuswahlList, new CustomDisplayActionList() { IntEnum = options.Latitude });
                    if (choice?.ObjectOfItem == null)
                        return false;
                    options.Latitude = (int)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_PosMethod_Longitude:
                    choice = await UserChoiceActions<CustomDisplayActionList>.AwaitForUserChoice(Item.ItemLabel, PLZKoordinatenDatenbank.LaengeAuswahlList, new CustomDisplayActionList() { IntEnum = options.Longitude });
                    if (choice?.ObjectOfItem == null)
                        return false;
                    options.Longitude = (int)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_PosMethod_TimeZone:
                    // GMT is cast to int for the starting item; the chosen object is cast to int
                    // again before it is stored.
                    choice = await UserChoiceActions<CustomDisplayActionList>.AwaitForUserChoice(Item.ItemLabel, PLZKoordinatenDatenbank.GMTAuswahlList, new CustomDisplayActionList() { IntEnum = (int)options.GMT });
                    if (choice?.ObjectOfItem == null)
                        return false;
                    options.GMT = (int)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_DisplayLightTime:
                    // OpenSliderPage returns "" on cancel, which the check below treats as no
                    // change.
                    value = await OpenSliderPage(Item.ItemLabel, ClockOptions.MinDisplayBeleuchtung, ClockOptions.MaxDisplayBeleuchtung, Item.ItemValue);
                    if (value == string.Empty)
                        return false;
                    // The text goes back to the stored number through the converter for this
                    // option, the reverse of how OnAppearing formatted it.
                    clockOptions.DisplayBeleuchtungTime = OptionsToUIConverter.ConvertRCOptionsStringToInt(value, ClockOptions.RCOptionsEnum.Displaybeleuchtung);
                    return true;

                case en_Settings.en_NotEarlierThan:
                    // The page opens at the current value; "" again means cancelled.
                    value = await StandardSettingsHelper.OpenAstroBlockingMorningPage(clockOptions.SperrzeitMorgens);
                    if (value == string.Empty)
                        return false;
                    clockOptions.SperrzeitMorgens = OptionsToUIConverter.ConvertRCOptionsStringToInt(value, ClockOptions.RCOptionsEnum.Sperrzeitmorgens);
                    return true;

                case en_Settings.en_NotLaterThan:
                    value = await StandardSettingsHelper.OpenAstroBlockingEveningPage(clockOptions.SperrzeitAbends);
                    if (value == string.Empty)
                        return false;
                    clockOptions.SperrzeitAbends = OptionsToUIConverter.ConvertRCOptionsStringToInt(value, ClockOptions.RCOptionsEnum.Sperrzeitabends);
                    return true;

                case en_Settings.en_Runtime:
                    value = await StandardSettingsHelper.OpenRuntimePage(clockOptions.AbfahrdauerTime);
                    if (value == string.Empty)
                        return false;
                    // "mm:ss" is read as "hh:mm", which gives the seconds.
                    clockOptions.AbfahrdauerTime = OptionsToUIConverter.ConvertRCOptionsStringToInt(value, ClockOptions.RCOptionsEnum.Abfahrdauer);
                    return true;

                case en_Settings.en_ReturnImpuls:
                    value = await StandardSettingsHelper.OpenReturnImpulsPage(clockOptions.RückfahrimpulsTime);
                    if (value == string.Empty)
                        return false;
                    // Converted through the Rueckfahrimpuls entry of the converter.
                    clockOptions.RückfahrimpulsTime = OptionsToUIConverter.ConvertRCOptionsStringToInt(value, ClockOptions.RCOptionsEnum.Rueckfahrimpuls);
                    return true;

                case en_Settings.en_Outputfunction:
                    choice = await UserChoiceActions<RCOutputModeClass.en_OutputModes>.WaitForItemChoose(Item.ItemLabel, clockOptions.AvailableOutputModes, OptionsToUIConverter.DecodeEnumOuputModesToString, Item.ItemValue);
                    if (choice?.ObjectOfItem == null)
                        return false;
                    // Written into clockOptions, not options, like the other timer and output
                    // values.
                    clockOptions.RCOutputMode = (RCOutputModeClass.en_OutputModes)choice.ObjectOfItem;
                    return true;

                case en_Settings.en_ExtInput:
                    // PushAsync completes once the page is shown, not when it closes. Its changes
                    // are picked up when OnAppearing runs again.
                    await Application.Current.MainPage.Navigation.PushAsync(new MasterDetailExternInputDetail(project, IsRemote, BLEDevice));
                    return false;

                default:
                    // Switch and entry rows land here; they save through their own handlers.
                    return false;
            }
        }

        /// <summary>
        /// Slider for a time in seconds shown as mm:ss; returns the chosen "mm:ss", or empty when cancelled.
        /// </summary>
        private static async Task<string> OpenSliderPage(string Headline, int MinValue, int MaxValue, string Value)
        {
            // Turns the page's ValueChanged event into a task the caller can await.
            TaskCompletionSource<string> result = new TaskCompletionSource<string>();
            // The page is disposed once the result has arrived and the await returns.
            using (SliderPage sliderPage = new SliderPage(Headline, MinValue, MaxValue, MinValue, MaxValue, 1, Value, 360))
            {
                // TrySetResult keeps only the first event. Any return type other than en_String
                // yields "", which callers treat as cancel.
                sliderPage.ValueChanged += (type, svalue, dvalue) => result.TrySetResult(type == Models.DisplayActionModel.SliderPageReturnValues.en_String ? svalue : string.Empty);
                return await result.Task;
            }
        }
    }
}
