/*
 * Offers two choice pop-ups on SchaltzeitPage, one for SWT.Schalttyp and one for
 * SWT.Schaltfunktion, and writes the user's choice back into SWT. Each method builds a list of
 * CustomDisplayActionList entries from the capabilities in
 * userProject.ClockSettings.clockFunctions, and for cycles also from the Aktiv flags in
 * userProject.ClockOptions. It then upper-cases the labels and awaits
 * CreateCustomDisplayActionAsync. A choice is applied only on a save result with a selected item
 * that differs from the current value. The function list depends on SWT.Schalttyp, so the type
 * chosen here limits the functions offered later. Both apply paths end with
 * CheckAndResetSpecialFunction followed by UpdateViewForSWT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Timers;
using System.Threading.Tasks;
using AppLanguages.AppResources;
using static Plugin.Clocks.ClockFunctions;
using static Plugin.Clocks.SchaltfunktionClass;
using static Plugin.Clocks.SchalttypClass;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.Helper;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.NFC;
using Save_n_carry.Models.Project;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views
{
    public partial class SchaltzeitPage : ContentPage
    {
        #region Properties


        #endregion

        #region CommandLayout
        /// <summary>
        /// Lets the user pick the Schaltfunktion for the current SWT. The entries offered depend on
        /// SWT.Schalttyp and on which functions the clock reports. Cancelling, or picking the value
        /// already set, leaves SWT and the view untouched.
        /// </summary>
        public async Task SchaltfunktionPopUpAsync()
        {
            // These are the functions the connected clock supports. Every branch below only adds
            // an entry when its matching capability appears in this list.
            List<Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen> tmp_FuncSettings = userProject.ClockSettings.clockFunctions.Schaltfunktionen;
            // The entries are added in a fixed order, so the pop-up shows them in that order. Each
            // entry's IntEnum holds the en_UsedSchaltfunktion value that is read back after a
            // save.
            List<CustomDisplayActionList> ActionFuncList = new List<CustomDisplayActionList>();
            // The active Schalttyp picks the set of candidate entries. For example, a STANDARD
            // type with Astro_Vormittag and Impuls_Funktion available, but with Cycle1 not Aktiv,
            // yields Astro_Ein, Nacht_Aus, Nacht_Ein, Astro_Aus and Impuls.
            switch (SWT.Schalttyp)
            {
                // STANDARD can offer up to nine entries: four astro/night entries or two Ein/Aus
                // entries, then Impuls, then up to four cycles.
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.STANDARD:
                    // The Where/FirstOrDefault comparison is true when the list holds
                    // Astro_Vormittag. Only this capability is checked here, not Astro_Nachmittag.
                    // Because of the else-if, a clock with astro support never gets the plain
                    // Ein/Aus pair under STANDARD.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Astro_Vormittag).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Astro_Vormittag)
                    {
                        // The astro entries carry a description, while the two night entries get
                        // an empty one. The `?? ""` keeps every text in this branch non-null
                        // before the upper-casing loop below.
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Astro_Ein ?? "", DescriptionText = Localization.Bei_Sonnenuntergang ?? "", IntEnum = (int)en_UsedSchaltfunktion.Astro_Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Nacht_Aus ?? "", DescriptionText = "", IntEnum = (int)en_UsedSchaltfunktion.Nacht_Aus });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Nacht_Ein ?? "", DescriptionText = "", IntEnum = (int)en_UsedSchaltfunktion.Nacht_Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Astro_Aus ?? "", DescriptionText = Localization.Bei_Sonnenaufgang ?? "", IntEnum = (int)en_UsedSchaltfunktion.Astro_Aus });
                    }
                    else if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion)
                    {
                        // This is the fallback pair for STANDARD when astro is not supported.
                        // These entries set no DescriptionText.
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Ein, IntEnum = (int)en_UsedSchaltfunktion.Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Aus, IntEnum = (int)en_UsedSchaltfunktion.Aus });
                    }

                    // Impuls is checked separately from the astro/Ein-Aus choice above, so it can
                    // appear next to either set.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Impuls_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Impuls_Funktion)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Impuls, IntEnum = (int)en_UsedSchaltfunktion.Impuls });
                    }

                    // A cycle entry needs two things: the clock must support the cycle function,
                    // and the project's matching cycle option must be Aktiv. The same pattern
                    // repeats for Cycle2 to Cycle4.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus1_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus1_Funktion)
                    {
                        // Each cycle capability is paired with its own ClockOptions slot. Zyklus1
                        // reads Cycle1, Zyklus2 reads Cycle2, and so on.
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle1;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus1, IntEnum = (int)en_UsedSchaltfunktion.Zyklus1 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus2_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus2_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle2;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus2, IntEnum = (int)en_UsedSchaltfunktion.Zyklus2 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus3_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus3_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle3;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus3, IntEnum = (int)en_UsedSchaltfunktion.Zyklus3 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus4_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus4_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle4;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus4, IntEnum = (int)en_UsedSchaltfunktion.Zyklus4 });
                        }
                    }
                    break;
                // KINDERLEICHT offers the same used-function values as STANDARD, without the
                // astro/night entries. Except for Ein_Aus_Funktion, its checks use the _ZE
                // capability variants.
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.KINDERLEICHT:
                    // Unlike STANDARD, this is a plain if with no astro alternative. Ein/Aus
                    // depends only on Ein_Aus_Funktion.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Ein, IntEnum = (int)en_UsedSchaltfunktion.Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Aus, IntEnum = (int)en_UsedSchaltfunktion.Aus });
                    }

                    // Impuls_Funktion_ZE enables the same en_UsedSchaltfunktion.Impuls value that
                    // Impuls_Funktion enables under STANDARD.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Impuls_Funktion_ZE).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Impuls_Funktion_ZE)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Impuls, IntEnum = (int)en_UsedSchaltfunktion.Impuls });
                    }

                    // The _ZE cycle capabilities still read the shared Cycle1 to Cycle4 options.
                    // Switching a cycle off in the options hides it under both types.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus1_Funktion_ZE).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus1_Funktion_ZE)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle1;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus1, IntEnum = (int)en_UsedSchaltfunktion.Zyklus1 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus2_Funktion_ZE).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus2_Funktion_ZE)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle2;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus2, IntEnum = (int)en_UsedSchaltfunktion.Zyklus2 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus3_Funktion_ZE).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus3_Funktion_ZE)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle3;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus3, IntEnum = (int)en_UsedSchaltfunktion.Zyklus3 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus4_Funktion_ZE).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus4_Funktion_ZE)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle4;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus4, IntEnum = (int)en_UsedSchaltfunktion.Zyklus4 });
                        }
                    }

                    break;
                // The Extra type shows its own labels, but they map to the ordinary Ein and Aus
                // values. After a save, SWT therefore stores Ein or Aus, just as for other types.
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Extra:
                    // Without the EXTRA capability this branch adds nothing, and the pop-up is
                    // shown with an empty list.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.EXTRA).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.EXTRA)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Extra_Ein, IntEnum = (int)en_UsedSchaltfunktion.Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Extra_Aus, IntEnum = (int)en_UsedSchaltfunktion.Aus });
                    }
                    break;
                // Permanent offers at most the Ein/Aus pair. It has no impulse, cycle or astro
                // entries.
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Permanent:
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Ein, IntEnum = (int)en_UsedSchaltfunktion.Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Aus, IntEnum = (int)en_UsedSchaltfunktion.Aus });
                    }
                    break;
                // All ten SP types share one list. It matches STANDARD without astro, plus an
                // Aktivierung entry at the end, for up to eight entries.
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP1:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP2:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP3:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP4:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP5:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP6:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP7:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP8:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP9:
                case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.SP10:
                    // Here Ein/Aus is a plain if, as under KINDERLEICHT, because no astro
                    // alternative exists for SP types.
                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Ein_Aus_Funktion)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Ein, IntEnum = (int)en_UsedSchaltfunktion.Ein });
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Aus, IntEnum = (int)en_UsedSchaltfunktion.Aus });
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Impuls_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Impuls_Funktion)
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Impuls, IntEnum = (int)en_UsedSchaltfunktion.Impuls });
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus1_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus1_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle1;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus1, IntEnum = (int)en_UsedSchaltfunktion.Zyklus1 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus2_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus2_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle2;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus2, IntEnum = (int)en_UsedSchaltfunktion.Zyklus2 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus3_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus3_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle3;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus3, IntEnum = (int)en_UsedSchaltfunktion.Zyklus3 });
                        }
                    }

                    if (tmp_FuncSettings.Where(x => x == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus4_Funktion).FirstOrDefault() == Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Zyklus4_Funktion)
                    {
                        Save_n_carry.Models.Project.Optionen.ZyklusStruct tmp_Cycle = userProject.ClockOptions.Cycle4;
                        if (tmp_Cycle.Aktiv)
                        {
                            ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Zyklus4, IntEnum = (int)en_UsedSchaltfunktion.Zyklus4 });
                        }
                    }

                    // Aktivierung is only offered for the SP types. This check uses Contains
                    // instead of the Where/FirstOrDefault comparison used elsewhere.
                    if (tmp_FuncSettings.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Aktivierung))
                    {
                        ActionFuncList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitFunktion_Aktivierung, IntEnum = (int)en_UsedSchaltfunktion.Aktivierung });
                    }
                    break;
                // For any other Schalttyp the list stays empty, but the pop-up is still shown.
                default:
                    break;
            }

            // Labels are upper-cased in place after the list is built, so every branch above can
            // use the localized texts unchanged.
            foreach (var item in ActionFuncList)
            {
                item.DisplayText = item.DisplayText.ToUpper();
            }



            // The localized Schaltfunktion title, the built list and the page's
            // ClosePopUpPageToken are passed to the shared pop-up helper. The remaining arguments
            // are fixed values that both pop-ups in this class use identically.
            var result = await Models.DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(Localization.Schaltfunktion, ActionFuncList, null, 10, 35, false, null, null, ClosePopUpPageToken.Token);
            // The three nested checks mean a change happens only when three things hold: there is
            // a result, an item is selected, and save was clicked. Any other outcome returns
            // without touching SWT.
            if (result != null)
            {
                if (result.ObjectOfItem != null)
                {
                    if (result.en_PopUpResult == Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    { //Save
                        // ObjectOfItem is unboxed as int and mapped back to en_UsedSchaltfunktion.
                        // The code relies on it carrying one of the IntEnum values put into the
                        // list above.
                        en_UsedSchaltfunktion tmp_Answer = (en_UsedSchaltfunktion)(int)result.ObjectOfItem;

                        // Re-saving the current function skips the reset, the night presets and
                        // the view refresh. Any time already set for it is kept.
                        if (SWT.Schaltfunktion != tmp_Answer)
                        {

                            // The new function is stored before CheckAndResetSpecialFunction runs,
                            // so that call sees the new value in SWT.
                            SWT.Schaltfunktion = tmp_Answer;

                            CheckAndResetSpecialFunction();

                            // Only the two night functions get a preset time. Every other function
                            // keeps the current time. The presets are written after
                            // CheckAndResetSpecialFunction, so they are the values in place when
                            // UpdateViewForSWT runs.
                            switch (SWT.Schaltfunktion)
                            {
                                // Schaltzeit counts minutes of the day, as the hours*60 next to
                                // the matching TimeSpan shows. For example, 05:00 gives 5*60 =
                                // 300. The picker and SWT are set together so they agree.
                                case en_UsedSchaltfunktion.Nacht_Ein:
                                    TimePickerTime = new TimeSpan(5, 0, 0);
                                    SWT.Schaltzeit = 5 * 60;
                                    break;
                                // Nacht_Aus presets 22:00, which is 22*60 = 1320 minutes.
                                case en_UsedSchaltfunktion.Nacht_Aus:
                                    TimePickerTime = new TimeSpan(22, 0, 0);
                                    SWT.Schaltzeit = 22 * 60;
                                    break;
                            }

                            // The view is refreshed only after SWT holds its final function and
                            // time for this change.
                            UpdateViewForSWT();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick the Schalttyp for the current SWT. Changing the type clears the time
        /// settings and falls back to the Ein function, because the function list depends on the
        /// type.
        /// </summary>
        public async Task SchalttypPopUpAsync()
        {
            // These are the types the clock reports. Entries are added in this list's order, and a
            // value appearing twice here would be offered twice.
            List<Plugin.Clocks.ClockFunctions.en_Available_Schalttypen> tmp_SchalttypSettings = userProject.ClockSettings.clockFunctions.Schalttypen;
            List<CustomDisplayActionList> ActionTypList = new List<CustomDisplayActionList>();
            foreach (var item in tmp_SchalttypSettings)
            {
                // Each reported capability adds one entry, except SP1, which adds ten.
                switch (item)
                {
                    // The EXTRA capability maps to the Extra type and uses the
                    // Schaltfunktion_Extra label.
                    case Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.EXTRA:
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.Schaltfunktion_Extra, IntEnum = (int)en_UsedSchalttyp.Extra });
                        break;
                    case Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.PERMANENT:
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_Permanent, IntEnum = (int)en_UsedSchalttyp.Permanent });
                        break;
                    // The SP1 capability alone unlocks all ten SP types at once. The SP2 to SP10
                    // capabilities are not checked here.
                    case Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.SP1:
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP1, IntEnum = (int)en_UsedSchalttyp.SP1 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP2, IntEnum = (int)en_UsedSchalttyp.SP2 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP3, IntEnum = (int)en_UsedSchalttyp.SP3 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP4, IntEnum = (int)en_UsedSchalttyp.SP4 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP5, IntEnum = (int)en_UsedSchalttyp.SP5 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP6, IntEnum = (int)en_UsedSchalttyp.SP6 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP7, IntEnum = (int)en_UsedSchalttyp.SP7 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP8, IntEnum = (int)en_UsedSchalttyp.SP8 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP9, IntEnum = (int)en_UsedSchalttyp.SP9 });
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_SP10, IntEnum = (int)en_UsedSchalttyp.SP10 });
                        break;
                    // STANDARD keeps the same stored value, but it is labelled Astro when the
                    // clock supports either astro capability.
                    case Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.STANDARD:
                        string tmp_AstroName = Localization.SchaltzeitTyp_Standard;
                        // This label test accepts Astro_Vormittag or Astro_Nachmittag, while the
                        // function pop-up only checks Astro_Vormittag when deciding to offer astro
                        // entries.
                        if (userProject.ClockSettings.clockFunctions.Schaltfunktionen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Astro_Vormittag)
                            || userProject.ClockSettings.clockFunctions.Schaltfunktionen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Astro_Nachmittag))
                        {
                            // This label comes from the RC_Localization resources, not from the
                            // Localization class used for the other labels.
                            tmp_AstroName = AppLanguages.AppResources.RC_Localization.Localization.Astro;
                        }
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = tmp_AstroName, IntEnum = (int)en_UsedSchalttyp.STANDARD });
                        break;
                    // KINDERLEICHT is shown with the SchaltzeitTyp_Zusatz label.
                    case Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.KINDERLEICHT:
                        ActionTypList.Add(new CustomDisplayActionList() { DisplayText = Localization.SchaltzeitTyp_Zusatz, IntEnum = (int)en_UsedSchalttyp.KINDERLEICHT });
                        break;
                    // Capability values not handled above add no entry.
                    default:
                        break;
                }
            }
            // As in the function pop-up, labels are upper-cased after the list is complete.
            foreach (var item in ActionTypList)
            {
                item.DisplayText = item.DisplayText.ToUpper();
            }


            // This is the same helper call as for functions, with the Schalttyp title and the type
            // list.
            var result = await Models.DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(Localization.Schalttyp, ActionTypList, null, 10, 35, false, null, null, ClosePopUpPageToken.Token);
            if (result != null)
            {
                if (result.ObjectOfItem != null)
                {
                    // Only an explicit save with a selected item changes the type. Cancelling
                    // leaves SWT as it was.
                    if (result.en_PopUpResult == Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    { //Save
                        // ObjectOfItem is unboxed as int and mapped back to en_UsedSchalttyp,
                        // matching the IntEnum values set above.
                        en_UsedSchalttyp tmp_Answer = (en_UsedSchalttyp)(int)result.ObjectOfItem;

                        // Picking the current type does nothing, so the existing time and function
                        // survive. A different type triggers the full reset below.
                        if (SWT.Schalttyp != tmp_Answer)
                        {
                            // The switching time and both pickers return to defaults: time 00:00
                            // and a start/stop window of 00:00 to 23:59. No value from the
                            // previous type is carried over.
                            SWT.Schaltzeit = 0;
                            TimePickerTime = new TimeSpan(0, 0, 0);
                            TimePicker_StartTime = new TimeSpan(0, 0, 0);
                            TimePicker_StopTime = new TimeSpan(23, 59, 00);

                            // The astro offset is cleared too, so a non-astro type starts without
                            // one.
                            _AstroOffsetValue = 0;

                            // The type is stored before the function, because the function offered
                            // in SchaltfunktionPopUpAsync depends on SWT.Schalttyp.
                            SWT.Schalttyp = tmp_Answer;
                            // The function falls back to Ein so no function from the previous type
                            // stays selected. Under STANDARD with astro support, Ein is not among
                            // the entries that pop-up offers.
                            SWT.Schaltfunktion = en_UsedSchaltfunktion.Ein;

                            // CheckAndResetSpecialFunction runs after both type and function are
                            // set, then the view is refreshed from the reset SWT.
                            CheckAndResetSpecialFunction();

                            UpdateViewForSWT();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
