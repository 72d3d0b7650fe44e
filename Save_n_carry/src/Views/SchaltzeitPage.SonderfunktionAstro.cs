/*
 * Lets the user pick a special function for the switching time being edited, and finds which astro
 * function still has free weekdays on its first chosen channel. SonderfunktionPopUpAsync builds
 * the choice list from the project's clock functions and shows it as a cancellable popup. It
 * writes the saved choice into SWT, moves SWT's dates into the current year as the choice needs,
 * and then refreshes the view through UpdateViewForSWT. CheckAndSetCorrectNextAstroFunction runs
 * four channel checks together and returns the first function that is not full, along with the
 * weekdays still open for it. Both methods work on the page's shared SWT and userProject state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.OS_Version;
using Plugin.BLE_ProductDefines;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using AppLanguages;
using Plugin.Connectivity;
using Plugin.Clocks;

namespace Save_n_carry.Views
{
    public partial class SchaltzeitPage : ContentPage, IDisposable
    {
        public delegate void BackButtonEventHandler(object sender, EventArgs args);

        private async Task SonderfunktionPopUpAsync()
        {
            var Sonderlist = Models.Helper.EnumToStringDecoderClass.SpecialFunctionToUIChooseList(userProject.ClockSettings.clockFunctions.Sonderfunktionen);
            // For a shutter switching time with the shutter function, the holiday switching option
            // is removed from the list when it is present, so it is not offered.
            if ((SWT.Schalttyp == SchalttypClass.en_UsedSchalttyp.Rollladen) && (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Rollladen))
            {

                var DelList = Sonderlist.Find(x => x.IntEnum == (int)Plugin.Clocks.ClockFunctions.en_Available_Sonderfunktionen.Urlaubsschaltung);
                if (DelList != null)
                {
                    Sonderlist.Remove(DelList);
                }
            }
            foreach (var item in Sonderlist)
            {
                // Display texts are upper-cased in place on the list items before the popup shows
                // them.
                item.DisplayText = item.DisplayText.ToUpper();
            }

            var result = await Models.DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(AppResources.Localization.SchaltzeitSonderfunktion, Sonderlist, cancelToken: ClosePopUpPageToken.Token);


            // SWT changes only for a saved choice that carries an item; a cancelled or empty
            // result leaves it untouched.
            if (result != null)
            {
                if (result.ObjectOfItem != null)
                {
                    if (result.en_PopUpResult == Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    {
                        // The item object holds the enum value as an int, so it is unboxed to int
                        // and then cast to the enum.
                        SWT.Sonderfunktion = (Plugin.Clocks.ClockFunctions.en_Available_Sonderfunktionen)((int)result.ObjectOfItem);
                        switch (SWT.Sonderfunktion)
                        {
                            case Plugin.Clocks.ClockFunctions.en_Available_Sonderfunktionen.Immer_AUS:
                            case Plugin.Clocks.ClockFunctions.en_Available_Sonderfunktionen.Immer_EIN:
                                // These two choices show an alert naming the chosen item and leave
                                // the dates as they are.
                                await DisplayAlert("", $"{AppResources.Localization.Sonderfunktion_Error}: {result.ItemText}", "Ok");
                                break;
                            case Plugin.Clocks.ClockFunctions.en_Available_Sonderfunktionen.Urlaubsschaltung:
                                // Shifts both dates into the current year, keeping month and day.
                                // Example: in 2024, start 2021-12-20 and stop 2021-01-05 become
                                // 2024-12-20 and 2024-01-05. The start now lies after the stop, so
                                // the stop moves to 2025-01-05 and the range crosses the new year.
                                SWT.StartDatum = SWT.StartDatum.AddYears(DateTime.Now.Year - SWT.StartDatum.Year);
                                SWT.StopDatum = SWT.StopDatum.AddYears(DateTime.Now.Year - SWT.StopDatum.Year);
                                if (DateTime.Compare(SWT.StartDatum, SWT.StopDatum) > 0)
                                {
                                    SWT.StopDatum = SWT.StopDatum.AddYears(1);
                                }
                                else if (DateTime.Compare(SWT.StartDatum, SWT.StopDatum) == 0 && (SWT.Schaltzeit > SWT.StopZeit))
                                {
                                    // For a range on a single day where the start time lies after
                                    // the stop time, the stop picker is set to 1439 minutes, which
                                    // is 23:59.
                                    StopTimePicker.Time = TimeSpan.FromMinutes(1439);
                                }

                                // Marks the range as one that is carried over across the year.
                                SWT.YearExtensionForSWT = true;
                                break;
                            case Plugin.Clocks.ClockFunctions.en_Available_Sonderfunktionen.Keine:
                                SWT.YearExtensionForSWT = false;
                                break;
                            default:
                                // Rebuilds each date in the current year at midnight and clamps
                                // the day to the month's length, so 29 February becomes 28
                                // February in a year without a leap day.
                                SWT.StartDatum = new DateTime(DateTime.Now.Year, SWT.StartDatum.Month, Math.Min(SWT.StartDatum.Day, DateTime.DaysInMonth(DateTime.Now.Year, SWT.StartDatum.Month)));
                                SWT.StopDatum = new DateTime(DateTime.Now.Year, SWT.StopDatum.Month, Math.Min(SWT.StopDatum.Day, DateTime.DaysInMonth(DateTime.Now.Year, SWT.StopDatum.Month)));
                                SWT.YearExtensionForSWT = false;
                                break;
                        }
                        // Runs after every saved choice, including the alert branches.
                        UpdateViewForSWT();
                    }
                }
            }
        }

        public async Task<(SchaltfunktionClass.en_UsedSchaltfunktion, bool[])> CheckAndSetCorrectNextAstroFunction()
        {
            var ResultList = new List<Task<Models.Project.SWTModel.AstroTaskResult>>();
            // i stays 0 when no channel is set, so the first channel is checked in that case.
            int i = 0;
            for (int k = 0; k < SWT.Kanal.Length; k++)
            {
                if (SWT.Kanal[k])
                {
                    i = k;
                    break;
                }
            }
            // The order of this list sets the priority: the first function found with a free
            // weekday wins.
            ResultList.Add(Models.Project.SWTModel.CheckifAstroFullForChannel(SchaltfunktionClass.en_UsedSchaltfunktion.DAUT_SW, userProject, i));
            ResultList.Add(Models.Project.SWTModel.CheckifAstroFullForChannel(SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Wochenintervall, userProject, i));
            ResultList.Add(Models.Project.SWTModel.CheckifAstroFullForChannel(SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Memo, userProject, i));
            ResultList.Add(Models.Project.SWTModel.CheckifAstroFullForChannel(SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Tagesschaltung, userProject, i));

            // Because all checks are awaited here, the Result reads below do not block.
            await Task.WhenAll(ResultList);

            foreach (var item in ResultList)
            {
                if (item.Result.weekdaysUsed.Any(x => x == false))
                {
                    // A weekday is offered for the new function where the check reports it unused,
                    // so the first seven entries are inverted.
                    var WeekdaysNew = new bool[SWT.Wochentage.Length];
                    for (int j = 0; j < 7; j++)
                    {
                        WeekdaysNew[j] = !item.Result.weekdaysUsed[j];
                    }
                    return (item.Result.schaltfunktion, WeekdaysNew);
                }
            }
            // When every checked function is full on all weekdays, DAUT_SW is returned with the
            // current weekdays unchanged.
            return (SchaltfunktionClass.en_UsedSchaltfunktion.DAUT_SW, SWT.Wochentage);
        }
    }
}
