/*
 * Drives the editing of the project's SWT entries and the BLE event wiring for the project page.
 * UserChangeSWT runs a chain of awaited popups (weekdays, function, time or astro offset, summary)
 * over a snapshot of project.UserSWTList, then writes the result into SWT_List and saves. The list
 * handlers (edit, add, copy, multi-copy, delete, multi-delete) change project.UserSWTList by
 * position and then call StartUpdateTask(true), which rebuilds SWTCollection and the used/max
 * counter and saves the project. Attach_BLEEvents and Detach_BLEEvents manage the device
 * subscriptions, and ConnectionStateChangedEvent reacts to the ConnectionStatus carried in the
 * event sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RCHelper;
using Save_n_carry.Views;
using Save_n_carry.Views.MasterDetailPages;
using Save_n_carry.Views.RCPopUpPages;
using Xamarin.Forms;
using RCHelper = Save_n_carry.Models.RCHelper;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {
        private async void UserChangeSWT(RCListStruct ClickedItem, RCHelper.Defines.UpDown UpOrDown, bool[] ActiveWeeksdays)
         {
            // IsUserChoicePopAlreadyOpen keeps a second tap from starting a parallel popup chain;
            // the early exits below clear it again before returning.
            if (IsUserChoicePopAlreadyOpen == false)
            {
                string NewTime;
                IsUserChoicePopAlreadyOpen = true;
                List<SWTCreaterClass> SWTCreaterList = new List<SWTCreaterClass>();
                int ID = 0;

                // The weekday view expects 14 entries, two per weekday: the Up entry at the even
                // index and the Down entry at the odd index. With any other count,
                // CreateCLDxFromSWTList runs before the list is read.
                if (project.UserSWTList.Count() != 14)
                {
                    CreateCLDxFromSWTList();
                }

                // Each snapshot's SWT_ID equals its list position, and the label index is ID / 2,
                // so IDs 0 and 1 share WeekdayLabels[0] and IDs 6 and 7 share WeekdayLabels[3].
                // WeekdayLabels therefore needs at least Count / 2 entries.
                project.UserSWTList.ForEach((x) =>
                {
                    SWTCreaterList.Add(
                     new SWTCreaterClass()
                     {
                         SWT_ID = ID,
                         ActiveTime = x.Schaltzeit,
                         ActivFunction = RCDecoderClass.Encode_Function_CLDxStructToRCUIStruct(x),
                         ActivWeekdays = x.Wochentage,
                         WeekdayLabel = WeekdayLabels[(int)(ID / 2)]
                     }
                    );
                    ID++;
                });

                // The weekday page starts with ActiveWeeksdays preselected and can be closed
                // through ClosePopUpPageToken.
                List<CheckItem> UserChoosenWeekdays = await DisplayActionModel.CreateWeekdayPageAsync(ActiveWeeksdays, ClosePopUpPageToken.Token);

                // A null result and an empty list are handled as separate outcomes; only the empty
                // list clears the popup flag here.
                if(UserChoosenWeekdays == null)
                {
                    return;
                }
                else if(UserChoosenWeekdays.Count == 0)
                {
                    IsUserChoicePopAlreadyOpen = false;
                    return;
                }
                // Holds a placeholder value until the snapshot for the chosen weekday and
                // direction is found below.
                SWTCreaterClass BaseValueItem = SWTCreaterList.ElementAt(0);

                // The first checked weekday supplies the current function and time that the
                // following pages show as their starting values.
                CheckItem ChoosenWeekday = UserChoosenWeekdays.FirstOrDefault((X) => X.Checked == true);
                int IndexOfSWTForBackUp = ChoosenWeekday.ID;

                // The weekday ID maps to a list index by the same pairing as above: weekday 3
                // gives index 6 for Up and 7 for Down.
                switch (UpOrDown)
                {
                    case RCHelper.Defines.UpDown.Up:
                        IndexOfSWTForBackUp *= 2;
                        break;
                    case RCHelper.Defines.UpDown.Down:
                        IndexOfSWTForBackUp *= 2;
                        IndexOfSWTForBackUp += 1;
                        break;
                }

                // If no snapshot exists at that index, the user sees an alert and the chain stops
                // with the flag cleared.
                SWTCreaterClass FirstHit = SWTCreaterList.FirstOrDefault(X => X.SWT_ID == IndexOfSWTForBackUp);

                if (FirstHit != null)
                {
                    BaseValueItem = FirstHit;
                }
                else
                {
                    await DisplayActionModel.CreateAlertPopUpPageAsync("SWT", AppLanguages.AppResources.Notifications.Localization.SWT_ErrorCreatingBaseValue ?? "", false, default,true);
                    IsUserChoicePopAlreadyOpen = false;
                    return;
                }

                // Offers three choices: fixed time, astro, and off. The extra RCFunctionClass
                // carries the text of the base entry's current function.
                string ChoosenFunctionType = await DisplayActionModel.CreateRCFunctionPageAsync(new List<FunctionPage.RCFunctionClass>()
                {
                    new FunctionPage.RCFunctionClass() { RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Uhrzeit, RCFunctionImage = "ic_auto_black.png", RCFunctionImage_Scale = 0.6f},
                    new FunctionPage.RCFunctionClass() { RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Astro, RCFunctionImage = "ic_astro.png" , RCFunctionImage_Scale = 0.6f},
                    new FunctionPage.RCFunctionClass() { RCFunctionText = AppLanguages.AppResources.RC_Localization.Localization.Off, RCFunctionImage = "ic_deactivated_black.png", RCFunctionImage_Scale = 0.6f}
                }
                , new FunctionPage.RCFunctionClass() { RCFunctionText = RCDecoderClass.Decode_RC_FunctionToFunction_Text(BaseValueItem.ActivFunction) }
                , ClosePopUpPageToken.Token);

                // An empty or null answer means the function page was closed without a choice.
                if (string.IsNullOrEmpty(ChoosenFunctionType))
                {
                    IsUserChoicePopAlreadyOpen = false;
                    return;
                }

                // The chosen UI text is mapped back to the function enum, which selects the branch
                // of the switch below.
                RCHelper.Defines.RCFunctionEnumList en_UserFunction = RCDecoderClass.Encode_RCUIStringTo_en_Function(ChoosenFunctionType);
                
                // i_NewTime holds minutes since midnight for FIXED and the signed offset for
                // ASTRO, and stays 0 for DEACTIVATED. TimeSaved decides whether the chain goes on
                // to the summary.
                int i_NewTime = 0;
                bool TimeSaved = false;
                bool IsNegative = false;

                switch (en_UserFunction)
                {
                    case RCHelper.Defines.RCFunctionEnumList.FIXED:
                        bool SWTPickerIsFocused = false;
                        bool UserChangedTime = false;
                        TimeSpan DefaultTimeSpan = new TimeSpan();
                        try
                        {
                            // Keeping the same function starts the picker at the stored time, for
                            // example 450 minutes gives 07:30. A changed function asks
                            // GetDefaultTimeForCurrentSWT instead.
                            if (en_UserFunction != BaseValueItem.ActivFunction)
                            {
                                DefaultTimeSpan = GetDefaultTimeForCurrentSWT(BaseValueItem.SWT_ID);
                            }
                            else
                            {
                                DefaultTimeSpan = TimeSpan.FromMinutes(BaseValueItem.ActiveTime);
                            }
                        }
                        catch
                        {
                            // If getting the default time throws, the picker starts at 08:00 for
                            // Up and 22:00 for Down.
                            switch (UpOrDown)
                            {
                                case RCHelper.Defines.UpDown.Up:
                                    DefaultTimeSpan = new TimeSpan(8, 0, 0);
                                    break;
                                case RCHelper.Defines.UpDown.Down:
                                    DefaultTimeSpan = new TimeSpan(22, 0, 0);
                                    break;
                            }
                        }
                        try
                        {
                            // Any exception from setting the picker time is ignored, and the
                            // picker keeps its previous value.
                            SWTTimePicker.Time = DefaultTimeSpan;
                        }
                        catch (Exception)
                        {

                        }

                        // The Focused flag ensures that Unfocused counts as an answer only after
                        // the picker has actually opened.
                        SWTTimePicker.Focused += (object s, FocusEventArgs e) =>
                        {
                            SWTPickerIsFocused = true;
                        };

                        SWTTimePicker.Unfocused += (object s, FocusEventArgs e) =>
                        {
                            if (SWTPickerIsFocused)
                            {
                                if (s != null)
                                {
                                    TimeSaved = true;
                                    UserChangedTime = true;
                                    TimePicker Picker = (TimePicker)s;
                                    // Stores the chosen time as whole minutes, for example 07:30
                                    // becomes 450; a day's 1439 minutes at most fit in Int16.
                                    i_NewTime = Convert.ToInt16(Picker.Time.TotalMinutes);
                                    NewTime = Picker.Time.ToString(@"hh\:mm");
                                }
                                else
                                {
                                    UserChangedTime = true;
                                }
                            }

                        };
                        // Waits 150 ms, then focuses SWTTimePicker, which opens its time dialog.
                        await Task.Delay(150);
                        SWTTimePicker.Focus();

                        // The await resumes only once the Unfocused handler has set
                        // UserChangedTime, so the switch finishes after the user has closed the
                        // picker.
                        await Task.Factory.StartNew(() =>
                        {
                            while (UserChangedTime == false)
                            {
                                //Wait...
                            }
                        });

                        break;
                    case RCHelper.Defines.RCFunctionEnumList.ASTRO:
                        // The interpolation inserts the literal 0, so the slider's default text is
                        // "± 0".
                        string ActiveTime = $"± {0}";
                        if (en_UserFunction == BaseValueItem.ActivFunction)
                        {
                            string Prefix = string.Empty;
                            // The stored astro value is the offset plus 90, so 90 means no offset.
                            // For example, 105 gives "+15", 90 gives "±0", and 75 gives "-15",
                            // with the minus sign coming from the subtraction itself.
                            if (BaseValueItem.ActiveTime > 90)
                            {
                                Prefix = "+";
                            }
                            else if (BaseValueItem.ActiveTime == 90)
                            {
                                Prefix = "±";
                            }

                            try
                            {
                                ActiveTime = $"{Prefix}{BaseValueItem.ActiveTime - 90}";
                            }
                            catch(Exception e)
                            {

                            }
                        }
                        string Label = string.Empty;
                        switch (UpOrDown)
                        {
                            case RCHelper.Defines.UpDown.Up:
                                Label = AppLanguages.AppResources.Localization.Astro_Auf + " " + AppLanguages.AppResources.Localization.Bei_Sonnenaufgang;
                                break;
                            case RCHelper.Defines.UpDown.Down:
                                Label = AppLanguages.AppResources.Localization.Astro_Ab + " " + AppLanguages.AppResources.Localization.Bei_Sonnenuntergang;
                                break;
                        }


                        // The slider allows offsets from -90 to 90 in steps of 1 and starts from
                        // the ActiveTime text built above. Its result gives the offset, whether
                        // the user saved, and a separate negative flag.
                        AstroSliderHelperClass result = await DisplayActionModel.CreateSliderPageAsync(Label, -90, 90, -90, 90, 1, ActiveTime, 380, false, "Offset", true, 0, "", ClosePopUpPageToken.Token);
                        i_NewTime = result.AstroOffset;
                        TimeSaved = result.UserSavedValue;
                        IsNegative = result.IsNegative;
                        break;
                    case RCHelper.Defines.RCFunctionEnumList.DEACTIVATED:
                        // Off needs no further input, so it counts as saved at once and i_NewTime
                        // stays 0.
                        NewTime = "--:--";
                        TimeSaved = true;
                        break;
                }

                // Cancelling the time or slider page stops the chain without changing anything.
                if (TimeSaved == false)
                {
                    IsUserChoicePopAlreadyOpen = false;
                    return;
                }

                // Applies the same even/odd pairing as the base index: 0 selects the Up entry and
                // 1 the Down entry.
                int PreFix = 0;
                switch (UpOrDown)
                {
                    case RCHelper.Defines.UpDown.Up:
                        PreFix = 0;
                        break;
                    case RCHelper.Defines.UpDown.Down:
                        PreFix = 1;
                        break;
                }

                // The new function and time go into the snapshot entry of every checked weekday,
                // and each one gets a summary row. For example, weekday 2 with Down updates index
                // 5.
                List<CheckItem> AllWeekdaysUserSelected = UserChoosenWeekdays.ToList().FindAll(active => active.Checked == true);
                List<ZusammenfassungPopUpPage.OverViewClass> OverViewList = new List<ZusammenfassungPopUpPage.OverViewClass>();
                foreach (var Weekday in AllWeekdaysUserSelected)
                {
                    int SWT_Index = (Weekday.ID * 2) + PreFix;
                    SWTCreaterClass FoundItem = SWTCreaterList.Find(index => index.SWT_ID == SWT_Index);

                    if (FoundItem != null)
                    {
                        FoundItem.ActiveTime = i_NewTime;
                        FoundItem.ActivFunction = en_UserFunction;

                        string SecondRow = string.Empty;
                        string Prefix = string.Empty;
                        switch (en_UserFunction)
                        {
                            case RCHelper.Defines.RCFunctionEnumList.ASTRO:
                                // Astro text rules: a negative flag with a negative value shows
                                // the value's own sign (" -15 min"). A negative flag with a
                                // non-negative value gets "-" ("- 15 min"). Zero shows "± 0 min"
                                // and a positive value shows "+ 15 min".
                                int Outin = 0;
                                if (IsNegative)
                                {
                                    if (i_NewTime < 0)
                                    {
                                        Outin = i_NewTime;
                                    }
                                    else
                                    {
                                        Prefix = "-";
                                        Outin = i_NewTime;
                                    }
                                }
                                else
                                {
                                    if(i_NewTime == 0)
                                    {
                                        Outin = i_NewTime;
                                        Prefix = "±";
                                    }
                                    else if (IsNegative == false && i_NewTime > 0)
                                    {
                                        Outin = i_NewTime;
                                        Prefix = "+";
                                    }
                                }

                                SecondRow = string.Format("{0} {1} min", Prefix, Outin);
                                break;
                            case RCHelper.Defines.RCFunctionEnumList.FIXED:
                                // Minutes are shown as hh:mm, so 450 becomes "07:30".
                                SecondRow = TimeSpan.FromMinutes(i_NewTime).ToString(@"hh\:mm");
                                break;
                            case RCHelper.Defines.RCFunctionEnumList.DEACTIVATED:
                                SecondRow = "--:--";
                                break;
                        }


                        // The Icon string is compared with "ic_astro.png" later, and FirstRowItem
                        // is the key used to find the matching SWT_List row.
                        ZusammenfassungPopUpPage.OverViewClass day = new ZusammenfassungPopUpPage.OverViewClass()
                        {
                            Icon = RCDecoderClass.Decode_RC_en_FunctionToRCUIString(en_UserFunction),
                            FirstRowItem = FoundItem.WeekdayLabel,
                            SecondRowItem = SecondRow
                        };
                        OverViewList.Add(day);
                    }

                }

                // The changes reach SWT_List and the stored project only if the user confirms the
                // summary page.
                bool UserSavedChange = await DisplayActionModel.CreateOverViewPageAsync(AppLanguages.AppResources.RC_Localization.Localization.Zusammenfassung, OverViewList, ClosePopUpPageToken.Token);

                if (UserSavedChange)
                {
                    OverViewList.ForEach((Weekday) =>
                    {
                        // Rows are matched by comparing the weekday label with WochentagBinding; a
                        // row with no match is skipped.
                        RCListStruct item = SWT_List.FirstOrDefault(Search => Search.WochentagBinding.Equals(Weekday.FirstRowItem));
                        if (item != null)
                        {
                            switch (UpOrDown)
                            {
                                case RCHelper.Defines.UpDown.Up:
                                    item.FunctionGrafic_FirstEntry = Weekday.Icon;
                                    item.SWT_FirstEntry = Weekday.SecondRowItem;
                                    // For astro rows, " min" moves from the value into the suffix
                                    // field, so "+ 15 min" is shown as "+ 15" plus " min". Other
                                    // functions clear the suffix.
                                    if (Weekday.Icon.Equals("ic_astro.png"))
                                    {
                                        item.SWT_FirstEntry = item.SWT_FirstEntry.Replace(" min", "");
                                        item.SWT_FirstEntryPreFix = " min";
                                    }
                                    else
                                    {
                                        item.SWT_FirstEntryPreFix = "";
                                    }
                                    break;
                                case RCHelper.Defines.UpDown.Down:
                                    item.FunctionGrafic_SecondEntry = Weekday.Icon;
                                    item.SWT_SecondEntry = Weekday.SecondRowItem;
                                    if (Weekday.Icon.Equals("ic_astro.png"))
                                    {
                                        item.SWT_SecondEntry = item.SWT_SecondEntry.Replace(" min", "");
                                        item.SWT_SecondEntryPreFix = " min";
                                    }
                                    else
                                    {
                                        item.SWT_SecondEntryPreFix = "";
                                    }
                                    break;
                            }
                        }
                    });
                    IsUserChoicePopAlreadyOpen = false;
                    // CreateCLDxFromSWTList runs after SWT_List has been updated and before the
                    // project is saved.
                    CreateCLDxFromSWTList();
                    await SaveNLoad.SaveData(project);
                }
                IsUserChoicePopAlreadyOpen = false;
            }
        }

        #region Create List Methodes
        /// <summary>
        /// If CreateSWTListFromProject reports false, SWT_List is rebuilt from FillList instead.
        /// CreateCLDxFromSWTList runs in both cases.
        /// </summary>
        private void Init_RC_List()
        {
            if (CreateSWTListFromProject() == false)
            {
                SWT_List.Clear();
                FillList();
            }
            CreateCLDxFromSWTList();
        }
        #endregion

        #region SC List Methodes
        private void Init_SC_List(bool SaveToDataBase)
        {
            StartUpdateTask(SaveToDataBase);
        }

        /// <summary>
        /// Because this method is async void, callers continue before the rebuild and save have
        /// finished, and any exception inside is ignored.
        /// </summary>
        private async void StartUpdateTask(bool Save)
        {
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                SWTCollection.Clear();
                List<SWTForUIClass> SWTlst = new List<SWTForUIClass>();

                // A TimeSwitch supplies its own UI entries and maximum. Otherwise each UserSWTList
                // entry is converted with its list index, which later serves as _schaltZeitID.
                if (project.TimeSwitch != null)
                {
                    SWTCollection.AddRange(project.TimeSwitch.GetUISWTs());
                    SWTsUsed = $"{project.TimeSwitch.SWTList.Count()}/{project.TimeSwitch.MaxSWTs}";
                }
                else
                {
                    for (int i = 0; i < project.UserSWTList.Count(); i++)
                    {
                        SWTForUIClass SWT = SWTToUIConverter.ConvertSWTForUI(project.UserSWTList.ElementAt(i), i, false, project.ClockSettings.is1813Easy);

                        // Entries with _CenturyView set are left out of the visible list but are
                        // still counted in SWTsUsed below.
                        if(SWT._CenturyView == false)
                        {
                            SWTlst.Add(SWT);
                        }

                    }
                    SWTCollection.AddRange(SWTlst);

                    // The counter shows used/max, for example "5/60" for 5 entries when MaxSWTs is
                    // 60.
                    SWTsUsed = $"{project.UserSWTList.Count()}/{project.ClockSettings.MaxSWTs}";
                }
                
                if (Save)
                {
                    await SaveNLoad.SaveData(project);
                }
            }
            catch
            {

            }
            finally
            {
                sw.Stop();
            }
        }

        private async void Edit_Click_ListView(SWTForUIClass value)
        {
            // _schaltZeitID is the entry's position in project.UserSWTList, so it must still match
            // the list when this runs.
            int ID = Int32.Parse(value._schaltZeitID);

            // When the project supports channel functions, the channel function is switched to
            // match the edited entry's Kanal array before the edit page opens.
            if (ChannelFunctionSwitcherClass.CheckIfChannelFunctionAvailable(project))
            {
                bool[] ActiveChannels = new bool[project.ClockSettings.Channels];
                ActiveChannels = Enumerable.Repeat(false, ActiveChannels.Count()).ToArray();
                ActiveChannels = project.UserSWTList.ElementAt(ID).Kanal;
                
                ChannelFunctionSwitcherClass.ChangeChannelFunctionAndType(project, ActiveChannels);
            }

            // The edit page works on the stored entry at that position. Afterwards the list is
            // rebuilt and saved, and EditInProgress is cleared.
            await DisplayActionModel.CreateEditPageAsync(project.UserSWTList.ElementAt(ID), project, ID);

            StartUpdateTask(true);
            EditInProgress = false;
        }

        private async Task CreateAddNewSWTPage()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // A full list stops here with an alert, before any new entry is created.
            if (project.UserSWTList.Count() >= project.ClockSettings.MaxSWTs)
            {
                await Application.Current.MainPage.DisplayAlert(AppLanguages.AppResources.Notifications.Localization.SWT_Voll_Headline, AppLanguages.AppResources.Notifications.Localization.SWT_Voll_Beschreibung, "Ok");
                return;
            }

            ChannelFunctionSwitcherClass.CheckAndSetCurrentChannelFunction(project, 0);
            SchaltzeitStructClass newSWT = await SWTModel.CreateNewSWT(project);
            sw.Stop();

            // The new entry is passed with -1 in place of a list position.
            await DisplayActionModel.CreateEditPageAsync(newSWT, project, -1);

            StartUpdateTask(true);
        }

        private void DeleteItem_Clicked(object sender)
        {
            // The entry is removed by its list position, and the rebuild then renumbers the
            // remaining entries.
            int ID = Int32.Parse(((SWTForUIClass)sender)._schaltZeitID);
            project.UserSWTList.DeleteAtPosition(ID);

            StartUpdateTask(true);
        }

        private async void CopyItem_Clicked(object sender)
        {
            SWTForUIClass Item = (SWTForUIClass)sender;
            SchaltzeitStructClass SWT = project.UserSWTList.ElementAt(Int32.Parse(Item._schaltZeitID));
            // Entries with the year extension and the astro functions SA, SA_SO, SO and SO_SA
            // cannot be copied; a message is shown instead.
            if (SWT.YearExtensionForSWT)
            {
                ExceptionMessages.ThrowExceptionMessage(AppLanguages.AppResources.Localization.Jahresfunktion, AppLanguages.AppResources.Localization.CantCopyWithYearExtension);
                return;
            }
            if (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SA || SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SA_SO ||
               SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SO || SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SO_SA)
            {
                ExceptionMessages.ThrowExceptionMessage(AppLanguages.AppResources.Localization.SchaltzeitFunktion_Astro_Aus.Split(' ').First(), AppLanguages.AppResources.Localization.CantCopyAstro);
                return;
            }

            // A copy is appended only while the list has room below MaxSWTs; otherwise the user
            // sees the same full-list alert as when adding.
            if (project.UserSWTList.Count() < project.ClockSettings.MaxSWTs)
            {
                project.UserSWTList.Add(SWTModel.CopySWT(SWT), false);
                StartUpdateTask(true);
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(AppLanguages.AppResources.Notifications.Localization.SWT_Voll_Headline, AppLanguages.AppResources.Notifications.Localization.SWT_Voll_Beschreibung, "Ok");
            }
        }

        private async void MultiDelete_Clicked()
        {
            // The selection page gets a copy of the current SWTCollection and this view model.
            SelectionMultipleBasePage<SWTForUIClass> SelectionMultipleDeletePage = new SelectionMultipleBasePage<SWTForUIClass>(SWTCollection.ToList(), this);

            SelectionMultipleDeletePage.Title = AppLanguages.AppResources.Localization.deleteText;
            await Application.Current.MainPage.Navigation.PushAsync(SelectionMultipleDeletePage);
        }

        public void DeleteMultiItems(List<SWTForUIClass> ItemsToDelete)
        {
            // Deleting from the back keeps the earlier positions valid. For positions 2 and 5,
            // removing 5 first leaves 2 in place, while removing 2 first would shift the old 5 to
            // 4. This assumes the items arrive in ascending order, and Reverse also reorders the
            // caller's list.
            ItemsToDelete.Reverse();
            foreach (SWTForUIClass Item in ItemsToDelete)
            {
                int ID = Int32.Parse(Item._schaltZeitID);
                project.UserSWTList.DeleteAtPosition(ID);
            }
            StartUpdateTask(true);
        }

        private async void MultiCopy_Clicked(object sender)
        {
            SWTForUIClass Item = (SWTForUIClass)sender;
            SchaltzeitStructClass SWT = project.UserSWTList.ElementAt(Int32.Parse(Item._schaltZeitID));

            // The page receives the entry, the current count and the maximum, and it is disposed
            // once the wait below ends.
            using (MultiCopyPage MultiCopy = new MultiCopyPage(SWT, project.UserSWTList.Count(), project.ClockSettings.MaxSWTs))
            {
                bool isUserFinished = false;
                // Cancel ends the wait. Save ends it only when the sender carries a non-empty list
                // of new entries, which is reversed before the entries are appended.
                MultiCopy.CancelEvent += (object s, EventArgs e) =>
                {
                    isUserFinished = true;
                };

                MultiCopy.SaveEvent += (object s, EventArgs e) =>
                {
                    if (s != null)
                    {
                        List<SchaltzeitStructClass> CopyPageReturns = (List<SchaltzeitStructClass>)s;
                        if (CopyPageReturns.Count > 0)
                        {
                            CopyPageReturns.Reverse();
                            CopyPageReturns.ForEach((x) =>
                            {
                                project.UserSWTList.Add(x, false);
                            });

                            StartUpdateTask(true);
                            isUserFinished = true;
                        }
                    }
                };

                // The await resumes only after one of the handlers above has set isUserFinished.
                await Task.Factory.StartNew(() =>
                {
                    while (isUserFinished == false)
                    {
                        //Wait...
                    }
                });
            }
        }
        #endregion

        private void CheckAndChooseCorrectListMethod()
        {
            // Only the shutter UI type rebuilds from SWT_List here; every other type leaves the
            // list unchanged.
            switch (_UIType)
            {
                case ProjectUITyp.en_Shutter:
                    CreateCLDxFromSWTList();
                    break;
            }
        }


        #region BLE Methodes
        private void InitBLEDevice()
        {
            // Without a BLE device there are no device events to subscribe to.
            if (BLE != null)
            {
                Attach_BLEEvents();
            }
        }

        /// <summary>
        /// Attaches all the BLE Events that are triggered by the Device.
        /// </summary>
        public void Attach_BLEEvents()
        {
            // Can happen, that the same event handler gets added twice. This leads to problems.
            // So we first remove the old EventHandler and then add them.
            BLE.ConnectionStateChanged -= ConnectionStateChangedEvent;
            BLE.ConnectionStateChanged += ConnectionStateChangedEvent;

            BLE.GattServiceChanged -= GattServiceChangedEvent;
            BLE.GattServiceChanged += GattServiceChangedEvent;

            BLE.GattCharacteristicChanged -= GattCharacteristicChangedEvent;
            BLE.GattCharacteristicChanged += GattCharacteristicChangedEvent;

            MDPage.CloseBLEConnectionChanged -= DisconnectEvent;
            MDPage.CloseBLEConnectionForSleepChanged -= DisconnectEvent;
            MDPage.CloseBLEConnectionChanged += DisconnectEvent;
            MDPage.CloseBLEConnectionForSleepChanged += DisconnectEvent;

            UART_Ready_Event += UART_IsReadyEvent;

            BLE.UARTReadyChangedEvent += BLEDeviceUARTChanged;

            BLE.SoftwareRevisionChanged += SoftwareRevisionChangedEvent;

            BLE.SerialNumberChanged += SerialNumberChangedEvent;

            BLE.DFUServiceChanged += DFUServiceChangedEvent;

            BTRemoteSettingsViewModel.DFUUpdateChanged += PerformRemoteDFUUpdateChanged;

            CoreBLE.BLEAdapterStateChanged += CoreBLE_BLEAdapterStateChanged;
        }

        /// <summary>
        /// Detaches the BLE Events from the EventHandler.
        /// </summary>
        public void Detach_BLEEvents()
        {
            // The device handlers are removed only when a device exists; the DFU and adapter
            // handlers are removed in every case.
            if (BLE != null)
            {
                BLE.ConnectionStateChanged -= ConnectionStateChangedEvent;

                BLE.GattCharacteristicChanged -= GattCharacteristicChangedEvent;

                MDPage.CloseBLEConnectionChanged -= DisconnectEvent;
                MDPage.CloseBLEConnectionForSleepChanged -= DisconnectEvent;
                UART_Ready_Event -= UART_IsReadyEvent;

                BLE.UARTReadyChangedEvent -= BLEDeviceUARTChanged;
            }

            BTRemoteSettingsViewModel.DFUUpdateChanged -= PerformRemoteDFUUpdateChanged;

            CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;


        }

        /// <summary>
        /// Passes the device's UART-ready signal on to UART_Ready_Event with a null sender.
        /// </summary>
        private void BLEDeviceUARTChanged(object sender, EventArgs e)
        {
            UART_Ready_Event?.Invoke(null, EventArgs.Empty);
        }

        private async void ConnectionStateChangedEvent(object sender, EventArgs e)
        {
            // The new ConnectionStatus arrives as the sender, and a null sender is ignored.
            if (sender == null)
            {
                return;
            }

            if ((ConnectionStatus)sender == ConnectionStatus.Connected)
            {
                // On connect, the timeout timer stops. If the MTU change is supported, GATT
                // services are requested 500 ms after the device reports the new MTU size of 247;
                // otherwise they are requested 500 ms after connecting.
                BLE?.ConnectionTimeoutTimer.Stop();
                try
                {
                    if (HelperClass<bool>.CheckIfMTUChangeSupported(project))
                    {
                        BLE.MTUSizeChanged += async (object s, EventArgs args) =>
                        {
                            await Task.Delay(500);
                            BLE?.GetGattServices();
                        };

                        BLE?.SetMTUSize(247);
                    }
                    else
                    {
                        await Task.Delay(500);
                        BLE?.GetGattServices();
                    }
                    project.BLEDeviceName = BLE?.BLEDeviceName;
                    // Remote projects show the device's friendly name from its settings, and all
                    // other projects show the BLE device name.
                    if (IsRemoteProject == true)
                    {
                        UhrenName = AppLanguages.AppResources.Localization.Connected + ": " + BLE.BLEDeviceStruct.BT_DeviceSettings.friendlyName;
                    }
                    else
                    {
                        UhrenName = AppLanguages.AppResources.Localization.Connected + ": " + BLE?.BLEDeviceName;
                    }
                }
                catch
                {

                }

            }
            else if (BLEConnectionStatus != ConnectionStatus.Disconnected && (ConnectionStatus)sender == ConnectionStatus.Disconnected)
            {
                ChangeOperationModeSymbols(OperationModeClass.OperationModes.en_UNKNOWN);
                project.BLEDeviceName = AppLanguages.AppResources.Localization.Disconnected;
                UhrenName = project.BLEDeviceName ?? "";
                await DisconnectBLEDevice();
            }

            // The status is stored last, so the check above always compares against the previous
            // status.
            BLEConnectionStatus = (ConnectionStatus)sender;
        }


        #endregion
    }
}
