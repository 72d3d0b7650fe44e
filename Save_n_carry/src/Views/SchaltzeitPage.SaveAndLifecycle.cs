/*
 * Saves and closes the page for editing one switch time: it copies picker values into the edited
 * entry `SWT`, checks it against the project's limits, and writes it into
 * `userProject.UserSWTList`. Save tries three paths in order, and a later one runs only while
 * nothing is saved and no full-list alert was shown: dropping a year extension from an edited
 * entry, adding a year-extended pair, then a normal save. A year extension is a pair of entries
 * sharing one CenturyID, with SWT_Link 1 for the start and 2 for the end. The shared fields `SWT`,
 * `originalSWT`, `userProject` and `clickedPosition` (-1 for a new entry) tie the paths together.
 * The lifecycle overrides rebuild the page with Init, raise PageClosedEvent, and close user-choice
 * popups opened through OpenPopUpOrPageOnce.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AppLanguages.AppResources;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Plugin.Clocks.ClockFunctions;
using static Plugin.Clocks.SchaltfunktionClass;
using static Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion;
using static Plugin.Clocks.SchalttypClass;
using static Plugin.Clocks.SchalttypClass.en_UsedSchalttyp;
using Notifications = AppLanguages.AppResources.Notifications;


namespace Save_n_carry.Views
{
    public partial class SchaltzeitPage : ContentPage, IDisposable
    {
        #region Buttons

        /// <summary>
        /// The command parameter must be a BTConfigurationButtons value, since it is cast without a
        /// check; a null parameter does nothing.
        /// </summary>
        private async void CancelSavePressed(object obj)
        {
            if (obj is null)
                return;

            BTConfigurationButtons btnPressed = (BTConfigurationButtons)obj;
            bool IsSWTSaved = false;

            switch (btnPressed)
            {
                case BTConfigurationButtons.Cancel:
                    // While any popup, such as the calendar, is on the popup stack, the button
                    // goes to SfCalendarButtonCommand and the page stays open, because IsSWTSaved
                    // stays false.
                    if (PopupNavigation.Instance.PopupStack.Count() > 0)
                    {
                        SfCalendarButtonCommand(btnPressed);
                    }
                    else
                    {
                        await App.Current.MainPage.Navigation.PopAsync();
                    }
                    break;

                case BTConfigurationButtons.Save:
                    if (PopupNavigation.Instance.PopupStack.Count() > 0)
                    {
                        SfCalendarButtonCommand(btnPressed);
                    }
                    else
                    {
                        // The picker values must be in SWT before the checks below read its times.
                        SaveTimePickerTimesInSWT_Copy();

                        // Year-extended pairs are counted by their start entries (SWT_Link 1).
                        // With MaxYearExtensionSWTs 4 and four such entries, the alert is shown
                        // and nothing is saved.
                        if (SWT.YearExtensionForSWT == true && userProject.UserSWTList.Where(swt => swt.SWT_Link == 1).ToList().Count() >= userProject.ClockSettings.MaxYearExtensionSWTs)
                        {
                            await App.Current.MainPage.DisplayAlert(Notifications.Localization.SWT_Voll_Headline, Notifications.Localization.SWT_Voll_Beschreibung, "Ok");
                            return;
                        }

                        (bool IsEditSWTSaved, bool IsFreeSWTSpaceAvailable) = await CheckAndSaveEditedYearExtension();
                        // CheckAndSaveEditedYearExtension always gives false as its second value,
                        // so this branch always runs; the fallbacks below run only while nothing
                        // has been saved.
                        if (IsFreeSWTSpaceAvailable == false)
                        {
                            IsSWTSaved = IsEditSWTSaved;
                            if (IsSWTSaved == false)
                            {
                                (IsEditSWTSaved, IsFreeSWTSpaceAvailable) = await CheckAndSaveNewSWTWithYearExtension();
                                // A true second value means the list had no room for a pair and
                                // the alert was shown, so the normal save is skipped and the page
                                // stays open.
                                if (IsFreeSWTSpaceAvailable == false)
                                {
                                    IsSWTSaved = IsEditSWTSaved;
                                    if (IsSWTSaved == false)
                                    {
                                        IsSWTSaved = await CheckAndSaveNormalSWT();
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            // The page is popped only after a save; Cancel pops on its own path above.
            if (IsSWTSaved == true)
            {
                await App.Current.MainPage.Navigation.PopAsync();
            }
        }

        

        /// <summary>
        /// <br>Checks if Year Extension of SWT was edited</br>
        /// <br>Returns if an user SWT was saved</br>
        /// <br>Returns if no free SWT is available to save a new SWT</br>
        /// </summary>
        private async Task<(bool IsEditSWTSaved, bool IsFreeSWTSpaceAvailable)> CheckAndSaveEditedYearExtension()
        {
            // Only an edit that switches an existing year extension off is handled here.
            // AddOrEditSWTinList is then called without an end entry, so its removal branch
            // deletes the old partners.
            if (originalSWT.YearExtensionForSWT == true && SWT.YearExtensionForSWT == false)
            {
                if (await CheckImpulsAndAstroUsedForSWT())
                {
                    AddOrEditSWTinList();
                    return (true, false);
                }
            }

            return (false, false);
        }

        /// <summary>
        /// Returns whether a pair was saved, and as its second value whether the full-list alert
        /// was shown.
        /// </summary>
        private async Task<(bool IsNewSWTSaved, bool IsFreeSWTSpaceAvailable)> CheckAndSaveNewSWTWithYearExtension()
        {
            // A new year extension adds two entries, so the list must keep room for both. For
            // example, with MaxSWTs 20 this branch runs only while the list holds 18 entries or
            // fewer. Day-length types are never extended.
            if (SWT.YearExtensionForSWT == true && userProject.UserSWTList.Count() <= userProject.ClockSettings.MaxSWTs - 2 && SWT.Schalttyp != SchltTypAstroTageslaenge)
            {
                // Both entries of the pair share this CenturyID. A new entry takes the current
                // list count, so a list of 5 gives 5; an edited entry takes its position.
                SWT.CenturyID = clickedPosition == -1 ? userProject.UserSWTList.Count() : clickedPosition;
                SWT.SWT_Link = 1;
                // The copy is made after CenturyID and SWT_Link 1 are set, so the end entry keeps
                // the same CenturyID and only its link is changed to 2.
                SchaltzeitStructClass lastSWT = SWTModel.CopySWT(SWT);

                lastSWT.SWT_Link = 2;

                AddOrEditSWTinList(lastSWT);
                return (true, false);
            }
            else if (SWT.YearExtensionForSWT && userProject.UserSWTList.Count() >= userProject.ClockSettings.MaxSWTs - 1)
            {
                await App.Current.MainPage.DisplayAlert(Notifications.Localization.SWT_Voll_Headline, Notifications.Localization.SWT_Voll_Beschreibung, "Ok");
                return (false, true);
            }


            return (false, false);
        }

        /// <summary>
        /// Saves without touching links, but only when CheckImpulsAndAstroUsedForSWT gives true.
        /// </summary>
        private async Task<bool> CheckAndSaveNormalSWT()
        {
            if (await CheckImpulsAndAstroUsedForSWT())
            {
                AddOrEditSWTinList();
                return true;
            }

            return false;
        }

        /// <summary>
        /// EndLinkSWT is the SWT_Link 2 partner of a new year extension. Without it the entry is
        /// saved as a plain entry, and on edit any partners are removed.
        /// </summary>
        private void AddOrEditSWTinList(SchaltzeitStructClass EndLinkSWT = null)
        {
            // A new entry is appended, and its end entry goes directly after it.
            if (clickedPosition == -1)
            {
                userProject.UserSWTList.Add(SWT);

                if (EndLinkSWT != null)
                {
                    userProject.UserSWTList.Add(EndLinkSWT);
                }
            }
            else
            {
                // An edit position on an empty list, or beyond the list's count, falls back to
                // appending SWT alone; EndLinkSWT is not added in these cases.
                if (userProject.UserSWTList.Count() == 0)
                {
                    userProject.UserSWTList.Add(SWT);
                }
                else if (clickedPosition > userProject.UserSWTList.Count())
                {
                    userProject.UserSWTList.Add(SWT);

                }
                else
                {
                    // An entry that gains or keeps a year extension is replaced in its place by the
                    // edited entry, and its linked end entry goes directly after it in place of an
                    // end entry it had.
                    if (EndLinkSWT != null)
                    {
                        // SWT is written first so that IndexOf can find it again after RemoveAll
                        // has shifted the entries. Nothing is removed when the original entry had
                        // CenturyID -1.
                        userProject.UserSWTList[clickedPosition] = SWT;
                        userProject.UserSWTList.RemoveAll(ID => ID.SWT_Link == 2 && ID.CenturyID == originalSWT.CenturyID && !(originalSWT.CenturyID == -1));
                        userProject.UserSWTList.Insert(userProject.UserSWTList.IndexOf(SWT) + 1, EndLinkSWT);
                    }
                    else
                    {
                        // Example: editing index 4 whose partner sits at index 2 gives position 3;
                        // after the partners are removed, SWT is inserted at 3.
                        userProject.UserSWTList.RemoveAt(clickedPosition);
                        // Each partner that stood before the entry moves its place up by one.
                        int position = clickedPosition - userProject.UserSWTList.Take(clickedPosition).Count(ID => ID.CenturyID == SWT.CenturyID && !(SWT.CenturyID == -1));

                        //Remove all open Year Extension that just one remains
                        userProject.UserSWTList.Where(ID => ID.CenturyID == SWT.CenturyID && !(SWT.CenturyID == -1))
                            .ToList().ForEach((x) =>
                            {
                                userProject.UserSWTList.Remove(x);
                            });
                        // The link fields are reset only after the removal, because the filter
                        // above reads SWT.CenturyID.
                        SWT.CenturyID = -1;
                        SWT.SWT_Link = 0;

                        userProject.UserSWTList.Insert(position, SWT);
                    }
                }
            }

            userProject.UserSWTList.CenturyRemover();

            // The time switch is given the updated project list, so both hold the same entries
            // after the save.
            if (userProject.TimeSwitch != null)
            {
                userProject.TimeSwitch.SWTList = userProject.UserSWTList;
            }
        }

        #endregion

        /// <summary>
        /// Which fields are written depends on the type, then the function. SP1 to SP10 and the
        /// obsolete astro day-and-month type take start and stop times from two pickers. The astro
        /// on/off functions store the offset plus 90, so an offset of -30 is stored as 60. Any
        /// exception is swallowed and SWT keeps its earlier times.
        /// </summary>
        private void SaveTimePickerTimesInSWT_Copy()
        {
            try
            {
                switch (SWT.Schalttyp)
                {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                    case SchlatTypAstroTagUndMonatzeit:
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                    case >= SP1 and <= SP10:
                        SWT.Schaltzeit = (int)TimePicker_StartTime.TotalMinutes;
                        SWT.StopZeit = (int)TimePicker_StopTime.TotalMinutes;
                        break;

                    default:
                        switch (SWT.Schaltfunktion)
                        {
                            case SchlaltFunktionAstroFreeOnOff:
                            case SchltFunktionAstroControlOnOff:
                                SWT.Schaltzeit = _AstroOffsetValue + 90;
                                break;

                            case SchltFunktionPowerOnRandomOff:
                                SWT.Schaltzeit = (int)TimePicker_StartTime.TotalMinutes;
                                SWT.StopZeit = (int)TimePicker_StopTime.TotalMinutes;
                                break;

                            default:
                                SWT.Schaltzeit = (int)TimePickerTime.TotalMinutes;
                                break;
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Init is called with the stored fields each time the page appears, so the controls are
        /// rebuilt from originalSWT and not from the working copy.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Init(originalSWT, userProject, clickedPosition);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            PageClosedEvent?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// While a user-choice popup is open, back cancels ClosePopUpPageToken so whatever awaits
        /// it can close the popup. The token is replaced so the next popup gets an uncancelled one,
        /// and true keeps the page open. Otherwise false lets the default back navigation go ahead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            if (IsUserChoicePopAlreadyOpen)
            {
                ClosePopUpPageToken.Cancel();
                ClosePopUpPageToken.Dispose();
                ClosePopUpPageToken = new CancellationTokenSource();
                return true;
            }

            PageClosedEvent?.Invoke(null, EventArgs.Empty);
            return false;
        }

        /// <summary>
        /// The flag keeps a second popup or page from opening while the awaited action is still
        /// running; it is cleared once the action completes.
        /// </summary>
        public async void OpenPopUpOrPageOnce(Func<Task> myAction)
        {
            if (!IsUserChoicePopAlreadyOpen)
            {
                IsUserChoicePopAlreadyOpen = true;
                await myAction.Invoke();
                IsUserChoicePopAlreadyOpen = false;
            }
        }

        /// <summary>
        /// Only marks the page as disposed; nothing else is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #region StepAndRepeat Buttons
        /// <summary>
        /// Step-and-repeat handlers, each forwarding one press or repeat to the astro offset step
        /// methods.
        /// </summary>
        void AstroNegativeClick_StepAndRepeat(object sender, EventArgs e)
        {
            AstroNegativeClicked();
        }

        void AstroPositiveClick_StepAndRepeat(object sender, EventArgs e)
        {
            AstroPositivClicked();
        }
        #endregion

        #region ChangeValuesBasedOnSelection

        /// <summary>
        /// <br>Checks if Astro already used </br>    
        /// <br>if Yes returns used Weekdays</br> 
        /// </summary>
        private (bool IsAstroAlreadyUsed, List<string> UsedWeekdays) CheckIfAstroAlreadyUsed(List<SchaltzeitStructClass> ListWithSWTs, SchaltzeitStructClass newSWTToCheck)
        {
            List<string> UsedWeekdays = new List<string>();
            switch (newSWTToCheck.Schaltfunktion)
            {
                case SchlaltFunktionAstroFreeOnOff:
                case SchltFunktionAstroControlOnOff:
                case SchltFunktionPowerOnAstroDaAstroAb:
                case SchltFunktionPowerOnAstroDaAstroAbDa:

                    // When editing, the entry at clickedPosition is removed from the passed list
                    // so it is not matched against itself; the caller's list is changed by this.
                    if (clickedPosition != -1)
                    {
                        ListWithSWTs.RemoveAt(clickedPosition);
                    }

                    // Channels match only when their arrays have equal elements in the same order.
                    List<SchaltzeitStructClass> resultModeOut = ListWithSWTs.FindAll(x => x.Kanal.SequenceEqual(newSWTToCheck.Kanal));

                    if (resultModeOut != null && resultModeOut.Count > 0)
                    {
                        List<SchaltzeitStructClass> findFunctionToChange = resultModeOut.FindAll(x => x.Schaltfunktion == newSWTToCheck.Schaltfunktion);
                        if (findFunctionToChange != null)
                        {
                            if (findFunctionToChange.Count > 0)
                            {
                                // Collects the union of weekdays of every entry on the same
                                // channel with the same function; index 0 is Monday and 6 is
                                // Sunday.
                                bool[] UserWTag = new bool[7];

                                foreach (SchaltzeitStructClass SWTList in findFunctionToChange)
                                {
                                    if (SWTList.Wochentage.Any(x => x))
                                    {
                                        for (int i = 0; i < 7; i++)
                                        {
                                            if (SWTList.Wochentage[i] == true)
                                            {
                                                UserWTag[i] = SWTList.Wochentage[i];
                                            }
                                        }
                                    }
                                }

                                for (int i = 0; i < 7; i++)
                                {
                                    // Example: a new entry for Monday and Tuesday against existing
                                    // entries for Tuesday and Sunday returns true with only
                                    // Tuesday.
                                    if (newSWTToCheck.Wochentage[i] && UserWTag[i])
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                UsedWeekdays.Add(Localization.Wochentage_Montag);
                                                break;

                                            case 1:
                                                UsedWeekdays.Add(Localization.Wochentage_Dienstag);
                                                break;

                                            case 2:
                                                UsedWeekdays.Add(Localization.Wochentage_Mittwoch);
                                                break;

                                            case 3:
                                                UsedWeekdays.Add(Localization.Wochentage_Donnerstag);
                                                break;

                                            case 4:
                                                UsedWeekdays.Add(Localization.Wochentage_Freitag);
                                                break;

                                            case 5:
                                                UsedWeekdays.Add(Localization.Wochentage_Samstag);
                                                break;

                                            case 6:
                                                UsedWeekdays.Add(Localization.Wochentage_Sonntag);
                                                break;
                                        }
                                    }
                                }

                                if (UsedWeekdays.Count > 0)
                                    return (true, UsedWeekdays);
                            }
                        }
                    }
                    break;

                // Functions other than the four astro ones never count as used.
                default:
                    return (false, null);
            }

            return (false, null);
        }


        /// <summary>
        /// Clears the special function and year extension unless the type and function pair keeps
        /// them. The obsolete astro day-and-month type and the day-length type clear only with
        /// PowerOnRandomOff1M. The listed types keep them only with PowerOnRandomOff, and any other
        /// type always clears.
        /// </summary>
        private void CheckAndResetSpecialFunction()
        {
            switch (SWT.Schalttyp)
            {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                case SchlatTypAstroTagUndMonatzeit:
                case SchltTypAstroTageslaenge:
                    if (SWT.Schaltfunktion == SchltFunktionPowerOnRandomOff1M)
                        RestSpecialFunction();
                    break;

                case SchltTypRandom:
                case SchltTypFixDate:
                case SchltTypWeekDaysAndMonthday:
                case SchlaltTypAstroDaAndAb:
                case SchlaltypAstroDa:
                case SchltTypAstroTagUndMonatdatum:
                case SchltTypDatumsspanne:
                case SchltTypAstroTageslaengeAndDatumsspanne:
                case SchltTypFixDateAndDatumsspanne:
                case SchltTypWeekDaysAndMonthdayAndDatumsspanne:
                    if (SWT.Schaltfunktion == SchltFunktionPowerOnRandomOff)
                        break;
                    RestSpecialFunction();
                    break;

                default:
                    RestSpecialFunction();
                    break;
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            }
        }

        /// <summary>
        /// Setting CenturyID to -1 detaches the entry from any linked pair, and link code elsewhere
        /// in this file skips -1.
        /// </summary>
        private void RestSpecialFunction()
        {
            SWT.Sonderfunktion = en_Available_Sonderfunktionen.NONE;
            SWT.CenturyID = -1;
            SWT.YearExtensionForSWT = false;
        }
        #endregion
    }
}
