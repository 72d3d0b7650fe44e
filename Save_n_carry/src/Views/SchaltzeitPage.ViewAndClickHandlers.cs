/*
 * Partial page class that edits one switching-time record (SWT) and keeps the form in step with
 * it. SetLabels fills the captions. SetView decides which rows are visible from the switching
 * type, the switching function and the clock model. SetValuesForView turns SWT into display
 * strings and picker values. Click handlers open popups, mostly through OpenPopUpOrPageOnce, write
 * the choice back into SWT and call UpdateViewForSWT, which rebuilds values and visibility from
 * SWT. Saving validates the impulse value and checks for astro conflicts, then hands SWT to
 * PageClosedEvent and leaves the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Clocks;
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.DisplayActionModel;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.Calendar;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionMode = Syncfusion.SfCalendar.XForms.SelectionMode;

namespace Save_n_carry.Views
{
    public partial class SchaltzeitPage : ContentPage
    {
        /// <summary>
        /// Builds each row caption from its localized resource text plus a trailing colon, sets the
        /// edit headline without a colon, and sets the save button text to the fixed string "Ok".
        /// </summary>
        private void SetLabels()
        {
            KanalLabel = AppLanguages.AppResources.Localization.Kanal + ":";
            SchalttypLabel = AppLanguages.AppResources.Localization.Schalttyp + ":";
            SchaltfunktionLabel = AppLanguages.AppResources.Localization.Schaltfunktion + ":";
            SchaltzeitLabel = AppLanguages.AppResources.Localization.Schaltzeit + ":";
            WochentageLabel = AppLanguages.AppResources.Localization.Wochentage + ":";

            StartDatumLabel = AppLanguages.AppResources.Localization.StartDatum + ":";
            StartTimeLabel = AppLanguages.AppResources.Localization.StartZeit + ":";

            StopDatumLabel = AppLanguages.AppResources.Localization.StopDatum + ":";
            StopTimeLabel = AppLanguages.AppResources.Localization.StopZeit + ":";

            LabelEditSWT = AppLanguages.AppResources.Localization.Headline_EditSWT;
            ImpulsLabel = AppLanguages.AppResources.Localization.SchaltzeitFunktion_Impuls + ":";
            SonderfunktionLabel = AppLanguages.AppResources.Localization.SchaltzeitSonderfunktion + ":";

            CancelSaveButtons.SaveButtonText = "Ok";
        }

        /// <summary>
        /// Every flag is cleared first, so a row stays hidden unless the branch for the current
        /// Schalttyp or Schaltfunktion turns it on. In easy mode only the function row, plus the
        /// astro row or the time row, can appear. Any Schalttyp that no case lists leaves the whole
        /// form hidden.
        /// </summary>
        private void SetView(SchaltzeitStructClass SWT, bool SC18_13_easy = false)
        {
            ResetAllViews();

            // Easy mode ignores Schalttyp completely; for SA or SU it shows the astro offset, for
            // E or A it shows the time, and for any other function only the function row is shown.
            if (SC18_13_easy)
            {
                SchaltfunktionVisible = true;

                switch (SWT.Schaltfunktion)
                {
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SA:
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SU:
                        AstroVisible = true;
                        break;

                    case SchaltfunktionClass.en_UsedSchaltfunktion.E:
                    case SchaltfunktionClass.en_UsedSchaltfunktion.A:
                        SchaltzeitVisible = true;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                switch (SWT.Schalttyp)
                {
                    case SchalttypClass.en_UsedSchalttyp.Standard:
                    case SchalttypClass.en_UsedSchalttyp.Zusatz:
                    case SchalttypClass.en_UsedSchalttyp.EindOAus:
                        KanalVisible = true;
                        SchalttypVisible = true;
                        SchaltfunktionVisible = true;
                        SchaltzeitVisible = true;
                        WochentageVisible = true;

                        // SA and SU replace the plain time row with the astro offset row. Impuls
                        // adds the impulse row to the normal weekday layout.
                        switch (SWT.Schaltfunktion)
                        {
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls:
                                ImpulsVisible = true;
                                break;
                            case SchaltfunktionClass.en_UsedSchaltfunktion.SA:
                            case SchaltfunktionClass.en_UsedSchaltfunktion.SU:
                                SchaltzeitVisible = false;
                                AstroVisible = true;
                                break;
                            default:
                                break;
                        }
                        break;
                    // Yearly entries use a start date instead of weekdays. The special-function
                    // row appears only when the SC98x0pro4 check passes for the project.
                    case SchalttypClass.en_UsedSchalttyp.Annual:
                        KanalVisible = true;
                        SchalttypVisible = true;
                        SchaltfunktionVisible = true;
                        SchaltzeitVisible = true;
                        StartDatumVisible = true;

                        if (ClockTypeCheckerClass.CheckIfSC98x0pro4(userProject))
                        {
                            SonderfunktionVisible = true;
                        }

                        if (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Impuls)
                        {
                            ImpulsVisible = true;
                        }
                        break;
                    case SchalttypClass.en_UsedSchalttyp.DateController:
                    // Relational pattern over the enum's underlying values, so it covers SP1, SP10
                    // and every member declared between them. These types use a start/stop date
                    // and time range in place of the single time.
                    case >= SchalttypClass.en_UsedSchalttyp.SP1 and <= SchalttypClass.en_UsedSchalttyp.SP10:
                        KanalVisible = true;
                        SchalttypVisible = true;
                        SchaltfunktionVisible = true;
                        SchaltzeitVisible = false;
                        StartDatumVisible = true;
                        StopDatumVisible = true;
                        StartTimeVisible = true;
                        StopTimeVisible = true;

                        if (ClockTypeCheckerClass.CheckIfSC98x0pro4(userProject))
                        {
                            SonderfunktionVisible = true;
                        }
                        break;
                    //Schaltzeitfunktion
                    case SchalttypClass.en_UsedSchalttyp.Random:
                    case SchalttypClass.en_UsedSchalttyp.Permanence:
                    case SchalttypClass.en_UsedSchalttyp.SAOSU:
                    case SchalttypClass.en_UsedSchalttyp.ASA_ESA:
                    case SchalttypClass.en_UsedSchalttyp.ASU_ESU:
                    case SchalttypClass.en_UsedSchalttyp.ASAU_ESAU:
                    case SchalttypClass.en_UsedSchalttyp.StandardE:
                    case SchalttypClass.en_UsedSchalttyp.StandardA:
                    case SchalttypClass.en_UsedSchalttyp.EindOAusE:
                    case SchalttypClass.en_UsedSchalttyp.Sonderfunktion:
                    case SchalttypClass.en_UsedSchalttyp.Eintausch:
                        KanalVisible = true;
                        SchalttypVisible = true;
                        SchaltfunktionVisible = true;
                        SchaltzeitVisible = true;
                        WochentageVisible = true;

                        switch (SWT.Schaltfunktion)
                        {
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Impuls:
                                ImpulsVisible = true;
                                break;
                            // Time extension turns the row layout into a date-and-time range and
                            // hides weekdays. Either of two clock-model checks enables the
                            // special-function row.
                            case SchaltfunktionClass.en_UsedSchaltfunktion.Schaltzeitverlängerung:
                                SchaltzeitVisible = false;
                                StartDatumVisible = true;
                                StartTimeVisible = true;
                                StopDatumVisible = true;
                                StopTimeVisible = true;
                                if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(userProject) || ClockTypeCheckerClass.CheckIfSC98x0pro4(userProject))
                                {
                                    SonderfunktionVisible = true;

                                }
                                WochentageVisible = false;
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }


        }

        /// <summary>
        /// Hides every optional row, including the weekday-repeat row, which nothing in SetView
        /// turns back on.
        /// </summary>
        private void ResetAllViews()
        {
            KanalVisible = false;
            SchalttypVisible = false;
            SchaltfunktionVisible = false;
            SchaltzeitVisible = false;
            WochentageVisible = false;
            StartDatumVisible = false;
            StartTimeVisible = false;
            StopDatumVisible = false;
            StopTimeVisible = false;
            AstroVisible = false;
            ImpulsVisible = false;
            SonderfunktionVisible = false;
            IsWeekdayRepeatVisible = false;
        }

        /// <summary>
        /// True only when the clock offers the Astro function, the type is Standard and the
        /// function is none of SU, SA, A or E. InitUpdate uses this to replace such a function with
        /// an astro-compatible one.
        /// </summary>
        private bool CheckIfForceAstroForStandardTyp(SchaltzeitStructClass SWT)
        {
            if (userProject.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Astro) && SWT.Schalttyp == SchalttypClass.en_UsedSchalttyp.Standard && SWT.Schaltfunktion != SchaltfunktionClass.en_UsedSchaltfunktion.SU && SWT.Schaltfunktion != SchaltfunktionClass.en_UsedSchaltfunktion.SA && SWT.Schaltfunktion != SchaltfunktionClass.en_UsedSchaltfunktion.A && SWT.Schaltfunktion != SchaltfunktionClass.en_UsedSchaltfunktion.E)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the converted display strings into the bound properties, then fills the date and
        /// time pickers. Note that it can also change SWT itself by resetting an out-of-range astro
        /// value.
        /// </summary>
        private void SetValuesForView(SchaltzeitStructClass SWT)
        {


            SWTForUIClass SWTForUI = SWTToUIConverter.ConvertSWTForUI(SWT);

            Kanal = SWTForUI._kanal;
            Schaltzeit = SWTForUI._schaltzeit;
            Schaltfunktion = SWTForUI._Schaltfunktion ?? "";
            Schalttyp = SWTForUI._Schalttyp;
            Wochentage = SWTForUI._wochentage;
            ImpulsValue = SWTForUI._Impuls;
            Sonderfunktion = SWTForUI._Sonderfunktion;
            // Shown as prefix, a space, the repeat count, a space and suffix; for a count of 3
            // this is "<prefix> 3 <suffix>".
            WeekdayRepeatValue = WeekdayRepeatPreFixValue + string.Format(" {0}", SWT.RepeatSpecialFunctionValue) + " " + WeekdayRepeatSuFixValue;

            // For SA and SU, Schaltzeit stores the astro offset shifted by 90, so the slider value
            // is Schaltzeit - 90. A stored 90 shows as 0 and a stored 120 shows as +30. Values
            // above 180 fall outside the -90..90 slider and are reset to 90, which is offset 0.
            if (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SA || SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.SU)
            {
                if (SWT.Schaltzeit > 180)
                {
                    SWT.Schaltzeit = 90;
                }
                SliderValue = SWT.Schaltzeit - 90;
            }

            // Without a year extension the dates are day-and-month strings only. A dummy year is
            // appended so that ParseExact can read them. For the "dd.MM.yyyy" format to match, the
            // strings must end in a dot, so "24.12." becomes "24.12.2020". Since 2020 is a leap
            // year, "29.02." parses as well.
            if (SWT.YearExtensionForSWT == false)
            {
                try
                {
                    int DummyYearForParsing = 2020;
                    string Date = SWTForUI._startDatum + DummyYearForParsing.ToString();
                    string Format = "dd.MM.yyyy";
                    DatePicker_StartDate = DateTime.ParseExact(Date, Format, CultureInfo.InvariantCulture);

                    Date = SWTForUI._stopDatum + DummyYearForParsing.ToString();
                    DatePicker_StopDate = DateTime.ParseExact(Date, Format, CultureInfo.InvariantCulture);

                    TimePicker_StartTime = TimeSpan.Parse(SWTToUIConverter.SetKorrektStart_StopTimeFromString(SWTForUI._schaltzeit));
                    TimePicker_StopTime = TimeSpan.Parse(SWTToUIConverter.SetKorrektStart_StopTimeFromString(SWTForUI._stopZeit));

                    StartDate = _DatePicker_StartDate.ToString("dd.MM");
                    StopDate = _DatePicker_StopDate.ToString("dd.MM");
                }
                catch
                {
                    ExceptionMessages.ThrowExceptionMessage("Fehler", "Fehler beim umwandeln des Datums oder der Zeit");
                }
            }
            else
            {

                TimePicker_StopTime = TimeSpan.Parse(SWTToUIConverter.SetKorrektStart_StopTimeFromString(SWTForUI._stopZeit));
                TimePicker_StartTime = TimeSpan.Parse(SWTToUIConverter.SetKorrektStart_StopTimeFromString(SWTForUI._schaltzeit));

                StartDate = SWT.StartDatum.ToString("dd.MM.yy");
                StopDate = SWT.StopDatum.ToString("dd.MM.yy");
            }

            SetTimePickerUserTime();
        }

        /// <summary>
        /// Reads hours and minutes from fixed positions of the "HH:mm" time string; for example,
        /// "07:45" gives 7 and 45. A string that is too short, null or not numeric falls back to
        /// 00:00 and does not throw.
        /// </summary>
        private void SetTimePickerUserTime()
        {
            int hour, minute;

            try
            {
                hour = Convert.ToInt16(Schaltzeit.Substring(0, 2));
                minute = Convert.ToInt16(Schaltzeit.Substring(3, 2));
            }
            catch
            {
                hour = 00;
                minute = 00;
            }

            TimePickerTime = new TimeSpan(hour, minute, 0);
        }

        private void KanalClicked()
        {
            OpenPopUpOrPageOnce(KanalPopUpAsync);
        }

        /// <summary>
        /// Builds one popup entry per available channel, lettered A to D, with IntEnum set to the
        /// zero-based channel index. A MaxChannelCount of 1, or any value other than 2, 3 or 4,
        /// offers only channel A.
        /// </summary>
        private async Task KanalPopUpAsync()
        {
            List<CustomDisplayActionList> itemList = new List<CustomDisplayActionList>();

            switch (MaxChannelCount)
            {
                case 1:
                default:
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_A,
                        IntEnum = 0
                    });
                    break;
                case 2:
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_A,
                        IntEnum = 0
                    });
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_B,
                        IntEnum = 1
                    });
                    break;
                case 3:
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_A,
                        IntEnum = 0
                    });
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_B,
                        IntEnum = 1
                    });
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_C,
                        IntEnum = 2
                    });
                    break;
                case 4:
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_A,
                        IntEnum = 0
                    });
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_B,
                        IntEnum = 1
                    });
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_C,
                        IntEnum = 2
                    });
                    itemList.Add(new CustomDisplayActionList()
                    {
                        DisplayText = AppLanguages.AppResources.Localization.Kanal + " " + AppLanguages.AppResources.Localization.Buchstabe_D,
                        IntEnum = 3
                    });
                    break;
            }

            Item outItem = await DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.Kanal, itemList, null, 10, 35, false, null, null, ClosePopUpPageToken.Token, false);


            // Closing the popup, an item with no payload or any result other than SAVE_CLICKED
            // leaves SWT untouched.
            if (outItem == null) return;
            if (outItem.ObjectOfItem == null) return;
            if (outItem.en_PopUpResult != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED) return;

            // The item payload is cast to int and used as an index into the channel flags. All
            // flags are cleared first, so exactly one channel ends up selected.
            int ChannelChoosen = (int)outItem.ObjectOfItem;
            SWT.Kanal = Enumerable.Repeat(false, SWT.Kanal.Count()).ToArray();
            SWT.Kanal[ChannelChoosen] = true;

            // When the project supports channel functions, the channel change is applied to the
            // project. SWT is then replaced by a fresh record, so all earlier edits are dropped,
            // and the chosen channel is set on the new record.
            if (ChannelFunctionSwitcherClass.CheckIfChannelFunctionAvailable(userProject))
            {
                ChannelFunctionSwitcherClass.ChangeChannelFunctionAndType(userProject, SWT.Kanal);

                //Current channel will be deleted on device, so SWT has to be updated
                SWT = await SWTModel.CreateNewSWT(userProject);
                SWT.Kanal = Enumerable.Repeat(false, SWT.Kanal.Count()).ToArray();
                SWT.Kanal[ChannelChoosen] = true;
            }
            UpdateViewForSWT();
        }

        private void SchaltfunktionClicked()
        {
            OpenPopUpOrPageOnce(SchaltfunktionPopUpAsync);
        }

        private void SchalttypClicked()
        {
            OpenPopUpOrPageOnce(SchalttypPopUpAsync);
        }

        private void WochentageClicked()
        {
            OpenPopUpOrPageOnce(WochentagePopUpAsync);
        }

        /// <summary>
        /// Opens the multi-select weekday page and waits until it reports Save or Cancel, or the
        /// shared cancellation token fires. Only then is the view rebuilt. In easy mode the method
        /// returns at once, without a rebuild.
        /// </summary>
        private async Task WochentagePopUpAsync()
        {
            bool InteractionFinished;
            if (userProject.ClockSettings.is1813Easy)
            {
                return;
            }
            using (MyPopUpMultiListViewPage WeekdayPage = new MyPopUpMultiListViewPage(userProject, CheckItem.enumTyp.Wochentage, SWT, clickedPosition: clickedPosition))
            {
                InteractionFinished = false;
                // The sender is expected to be the list of check items. Their Checked flags are
                // copied in list order into SWT.Wochentage. A null sender does not end the wait,
                // so the loop continues until Cancel or cancellation.
                WeekdayPage.SaveClickedEvent += (s, e) =>
                {
                    if (s != null)
                    {
                        List<CheckItem> Weekdays = (List<CheckItem>)s;

                        List<bool> WeekdayList = new List<bool>();

                        Weekdays.ForEach(x =>
                        {
                            WeekdayList.Add(x.Checked);
                        });

                        SWT.Wochentage = WeekdayList.ToArray();
                        InteractionFinished = true;
                    }
                };

                WeekdayPage.CancelClickedEvent += (s, e) =>
                {
                    InteractionFinished = true;
                };

                // Busy-polls on a thread-pool thread until one of the event handlers, or the
                // cancellation token, sets the flag. Disposal of the page by the using block waits
                // until this loop ends.
                await Task.Factory.StartNew(() =>
                {
                    while (InteractionFinished == false)
                    {
                        if (ClosePopUpPageToken.IsCancellationRequested)
                        {
                            InteractionFinished = true;
                        }
                    }
                });
            }

            UpdateViewForSWT();
        }

        /// <summary>
        /// Opens the astro slider from -90 to +90 minutes and stores the result in SliderValue. A
        /// value above 180 is first reset to 90 before it is passed in as the starting value.
        /// </summary>
        private async void AstroLayoutClicked()
        {
            if (SliderValue > 180)
            {
                SliderValue = 90;
            }

            int OldValue = SliderValue;
            string stringOldValue = string.Format("{0}", OldValue);

            AstroSliderHelperClass Out = await DisplayActionModel.CreateSliderPageAsync(AppLanguages.AppResources.RC_Localization.Localization.Astro, SliderMinValue: -90, SliderMaxValue: 90, AnzeigeMinValue: -90, AnzeigeMaxValue: 90, Step: 1, SliderValue: stringOldValue, SliderWidthRequest: 380, isTime: false, SecondHeadline: "Offset", IsAstro: true, RoundToDecimal: 0, ValuePreFix: "min", ClosePopUpPageToken.Token);

            // The popup returns the offset and the sign separately. If IsNegative is set, a
            // positive offset is negated, so 15 with IsNegative becomes -15. A value that is
            // already negative or zero is kept.
            SliderValue = Out.AstroOffset;

            if (Out.IsNegative == true)
            {
                if (SliderValue > 0)
                {
                    SliderValue *= -1;
                }
            }
        }

        /// <summary>
        /// Moves the offset down by one minute but never below -90. For example, -90 stays -90 and
        /// -89 becomes -90.
        /// </summary>
        private void AstroNegativeClicked()
        {
            if (SliderValue > -90)
            {
                SliderValue -= 1;
            }
        }

        /// <summary>
        /// Moves the offset up by one minute but never above +90.
        /// </summary>
        private void AstroPositivClicked()
        {
            if (SliderValue < 90)
            {
                SliderValue += 1;
            }
        }

        private void SonderfunktionClicked()
        {
            OpenPopUpOrPageOnce(SonderfunktionPopUpAsync);
        }

        private void StartKalenderClickHandler()
        {
            OpenSfCalendar(IsStart: true);
        }

        /// <summary>
        /// A day or month of -1 means no date was picked, and nothing changes. For temporary
        /// changes the picked year is replaced by the current year; otherwise the picked year is
        /// used. A day that does not exist in that year makes the DateTime constructor throw.
        /// </summary>
        private async Task StartKalenderPopUpAsync()
        {
            CalenderHelperClass Out = await DisplayActionModel.CreateCalenderPage(SWT, dateType: CalendarPopUpView.en_DateType.StartDate, cancelToken: ClosePopUpPageToken.Token);

            if (Out.Day != -1 && Out.Month != -1)
            {
                if (SWT.Sonderfunktion == ClockFunctions.en_Available_Sonderfunktionen.TemporaryChange)
                {
                    SWT.StartDatum = new DateTime(DateTime.Now.Year, Out.Month, Out.Day);
                }
                else
                {
                    SWT.StartDatum = new DateTime(Out.Year, Out.Month, Out.Day);
                }
                UpdateViewForSWT();
            }
        }

        private void StopKalenderClickHandler()
        {
            OpenSfCalendar(IsStart: false);
        }

        /// <summary>
        /// Mirrors StartKalenderPopUpAsync for StopDatum, with the same -1 check and the same
        /// current-year rule for temporary changes.
        /// </summary>
        private async Task StopKalenderPopUpAsync()
        {
            CalenderHelperClass Out = await DisplayActionModel.CreateCalenderPage(SWT, dateType: CalendarPopUpView.en_DateType.EndDate, cancelToken: ClosePopUpPageToken.Token);

            if (Out.Day != -1 && Out.Month != -1)
            {
                if (SWT.Sonderfunktion == ClockFunctions.en_Available_Sonderfunktionen.TemporaryChange)
                {
                    SWT.StopDatum = new DateTime(DateTime.Now.Year, Out.Month, Out.Day);
                }
                else
                {
                    SWT.StopDatum = new DateTime(Out.Year, Out.Month, Out.Day);
                }
                UpdateViewForSWT();
            }
        }

        /// <summary>
        /// Chooses single-date or range selection, preloads the calendar with the dates of SWT, and
        /// opens the calendar popup with this page as its owner. SfCalendarButtonCommand later
        /// reads the result back.
        /// </summary>
        private void OpenSfCalendar(bool IsStart)
        {
            // Time extension always uses a range, whatever Schalttyp is set. Types missing from
            // the switch below, such as SP1 to SP10, keep whichever mode was set last.
            if (SWT.Schaltfunktion == SchaltfunktionClass.en_UsedSchaltfunktion.Schaltzeitverlängerung)
            {
                SfCalendarSelectionMode = SelectionMode.RangeSelection;
            }
            else
            {
                switch (SWT.Schalttyp)
                {
                    case SchalttypClass.en_UsedSchalttyp.Standard:
                    case SchalttypClass.en_UsedSchalttyp.Annual:
                    case SchalttypClass.en_UsedSchalttyp.Random:
                    case SchalttypClass.en_UsedSchalttyp.Permanence:
                    case SchalttypClass.en_UsedSchalttyp.SAOSU:
                    case SchalttypClass.en_UsedSchalttyp.ASA_ESA:
                    case SchalttypClass.en_UsedSchalttyp.ASU_ESU:
                    case SchalttypClass.en_UsedSchalttyp.ASAU_ESAU:
                    case SchalttypClass.en_UsedSchalttyp.StandardE:
                    case SchalttypClass.en_UsedSchalttyp.StandardA:
                    case SchalttypClass.en_UsedSchalttyp.EindOAusE:
                    case SchalttypClass.en_UsedSchalttyp.EindOAus:
                    case SchalttypClass.en_UsedSchalttyp.Sonderfunktion:
                    case SchalttypClass.en_UsedSchalttyp.Eintausch:
                        SfCalendarSelectionMode = SelectionMode.SingleSelection;
                        break;
                    case SchalttypClass.en_UsedSchalttyp.DateController:
                        SfCalendarSelectionMode = SelectionMode.RangeSelection;
                        break;
                }
            }

            switch (SfCalendarSelectionMode)
            {
                case SelectionMode.SingleSelection:
                    SfCalendarSelectedDate = SWT.StartDatum;
                    SfCalendarMoveToDate = SfCalendarSelectedDate;
                    break;
                // In range mode the calendar opens on the start date or on the end date, depending
                // on which field was tapped.
                case SelectionMode.RangeSelection:
                    SfCalendarSelectedRange.StartDate = SWT.StartDatum;
                    SfCalendarSelectedRange.EndDate = SWT.StopDatum;

                    if (IsStart)
                    {
                        SfCalendarMoveToDate = SfCalendarSelectedRange.StartDate;
                    }
                    else
                    {
                        SfCalendarMoveToDate = SfCalendarSelectedRange.EndDate;
                    }

                    break;
                default:
                    break;
            }


            // The push is not awaited, so the method returns while the popup is still opening.
            Application.Current.MainPage.Navigation.PushPopupAsync(new SfCalendarPopUp(this));
        }

        /// <summary>
        /// The parameter must be a BTConfigurationButtons value; any other object makes the cast
        /// throw. Close discards the calendar selection. Save copies it into SWT according to the
        /// current selection mode, rebuilds the view and then closes all popups.
        /// </summary>
        private void SfCalendarButtonCommand(object CMD)
        {
            BTConfigurationButtons Param = (BTConfigurationButtons)CMD;

            if (Param == BTConfigurationButtons.Close)
            {
                Application.Current.MainPage.Navigation.PopAllPopupAsync();
            }
            else if (Param == BTConfigurationButtons.Save)
            {
                switch (SfCalendarSelectionMode)
                {
                    case SelectionMode.SingleSelection:
                        SWT.StartDatum = SfCalendarSelectedDate;
                        break;
                    case SelectionMode.RangeSelection:
                        SWT.StartDatum = SfCalendarSelectedRange.StartDate;
                        SWT.StopDatum = SfCalendarSelectedRange.EndDate;
                        break;
                    default:
                        break;
                }

                UpdateViewForSWT();
                Application.Current.MainPage.Navigation.PopAllPopupAsync();
            }
        }

        /// <summary>
        /// Focusing the hidden time picker opens its native dialog; the start and stop handlers
        /// below do the same for their pickers.
        /// </summary>
        private void Schaltzeit_Clicked()
        {
            SchaltzeitPicker.Focus();
        }

        private void StartTime_Clicked()
        {
            StartTimePicker.Focus();
        }

        private void StopTime_Clicked()
        {
            StopTimePicker.Focus();
        }

        /// <summary>
        /// Picker times are first written through SaveTimePickerTimesInSWT_Copy, so that anything
        /// it stores in SWT is in place before InitUpdate reads SWT back into the view.
        /// </summary>
        private void UpdateViewForSWT()
        {

            SaveTimePickerTimesInSWT_Copy();
            InitUpdate();
        }

        /// <summary>
        /// Async void, so callers do not wait for it: the view refresh finishes after the awaited
        /// astro check, and exceptions are not returned to the caller.
        /// </summary>
        private async void InitUpdate()
        {
            // When a Standard entry must use astro, the next valid function and weekdays come from
            // CheckAndSetCorrectNextAstroFunction. Schaltzeit is then reset to a default for that
            // function: 90 for SA or SU, which is offset 0; 300 for E; 1320 for A. Any other
            // returned function keeps its current time.
            if (CheckIfForceAstroForStandardTyp(SWT))
            {
                (SchaltfunktionClass.en_UsedSchaltfunktion, bool[]) ReturnValue = await CheckAndSetCorrectNextAstroFunction();
                SWT.Schaltfunktion = ReturnValue.Item1;
                SWT.Wochentage = ReturnValue.Item2;
                switch (SWT.Schaltfunktion)
                {
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SA:
                        SWT.Schaltzeit = 90;
                        break;
                    case SchaltfunktionClass.en_UsedSchaltfunktion.SU:
                        SWT.Schaltzeit = 90;
                        break;
                    case SchaltfunktionClass.en_UsedSchaltfunktion.E:
                        SWT.Schaltzeit = 300;
                        break;
                    case SchaltfunktionClass.en_UsedSchaltfunktion.A:
                        SWT.Schaltzeit = 1320;
                        break;
                }
            }

            // Values are set before visibility, so newly shown rows already show the current data.
            SetValuesForView(SWT);
            SetView(SWT, userProject.ClockSettings.is1813Easy);
        }

        /// <summary>
        /// Picker times are stored first so that validation sees them. If validation fails the page
        /// stays open. Otherwise PageClosedEvent receives SWT as its sender, and then the page is
        /// popped from navigation.
        /// </summary>
        private async void ToolbarItemSave_Clicked(object sender, EventArgs e)
        {
            SaveTimePickerTimesInSWT_Copy();

            if (!await CheckImpulsAndAstroUsedForSWT()) return;

            PageClosedEvent?.Invoke(SWT, EventArgs.Empty);
            await App.Current.MainPage.Navigation.PopAsync();
        }

        /// <summary>
        /// Returns false, after showing a message, when the impulse text cannot be parsed or when
        /// SWT conflicts with astro entries already present in the project.
        /// </summary>
        private async Task<bool> CheckImpulsAndAstroUsedForSWT()
        {
            if (Impuls_Valid)
            {
                try
                {
                    // ImpulsValue is read as "mm:ss" by putting "0:" in front of it for the hours.
                    // For "02:30" this gives 2 × 60 + 30 = 150 seconds in SWT.Impuls. Any hour
                    // part is not counted.
                    TimeSpan time = TimeSpan.Parse(String.Format("{0}:{1}", 0, ImpulsValue));
                    SWT.Impuls = time.Minutes * 60 + time.Seconds;
                }
                catch (Exception exp)
                {
                    ExceptionMessages.ThrowExceptionMessage(AppLanguages.AppResources.Notifications.Localization.Save_Failed_Headline ?? "", AppLanguages.AppResources.Notifications.Localization.SaveFailed_Descr + " " + exp.HelpLink + " " + exp.Message + "\n" + AppLanguages.AppResources.Notifications.Localization.Save_Failed_Descr_Tail);
                    return false;
                }
            }

            // Takes a new list that holds the same records as the project list, so the check works
            // on its own list instead of the project list itself.
            List<SchaltzeitStructClass> CheckSWTList = userProject.UserSWTList.GetRange(0, userProject.UserSWTList.Count());
            (bool, List<string>) Test = CheckIfAstroAlreadyUsed(CheckSWTList, SWT);
            // Each conflict text goes on its own line in the alert. MessageString starts as null,
            // and C# string concatenation treats null as empty.
            if (Test.Item1)
            {
                string MessageString = null;

                foreach (string item in Test.Item2)
                {
                    MessageString += item + "\n";
                }

                _ = await DisplayActionModel.CreateAlertPopUpPageAsync("Astro", AppLanguages.AppResources.Notifications.Localization.AstroUsedConflict_Descr + " " + MessageString, false);

                return false;
            }

            return true;
        }
    }
}
