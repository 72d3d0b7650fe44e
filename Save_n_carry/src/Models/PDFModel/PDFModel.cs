/*
 * Turns a user project's switching-time list and clock settings into a PDF by one of two paths.
 * CreatePDF flattens the project into plain label and value objects through CreatePDFData and
 * hands them, with the app name, to the cross-platform PDF plugin. CreateSfPDF builds a Syncfusion
 * document itself: a header and footer template, a section header, the SWT table, then a new page
 * with the settings and options tables. The Syncfusion path shares the document, page, graphics
 * and bounds properties, and bounds records how far down the current page content has reached.
 * Each drawing step reads it and moves it, so the call order in CreateSfPDF matters.
 */
using AppLanguages;
using Plugin.CreatePDF;
using Save_n_carry.Models.Project;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Tables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Save_n_carry.Models.PDFModel
{
    /// <summary>
    /// Holds the state of one Syncfusion document for the duration of one CreateSfPDF run, and
    /// offers the plugin-based CreatePDF that needs none of that state.
    /// </summary>
    public class PDFModel
    {
        #region Properties

        /// <summary>
        /// The Syncfusion document that every table, header and template is added to; it is saved
        /// and closed at the end of CreateSfPDF.
        /// </summary>
        PdfDocument document { get; set; }
        /// <summary>
        /// Page that tables and section headers are drawn on; AddNewPage replaces it, so later
        /// drawing goes to the newest page.
        /// </summary>
        PdfPage page { get; set; }
        PdfGraphics graphics { get; set; }
        PdfFont font { get; set; }
        /// <summary>
        /// Rectangle of the most recent header or table area, used as a cursor: each section header
        /// and table is placed 10 points below its Bottom and then moves it further down.
        /// </summary>
        RectangleF bounds { get; set; }

        #endregion

        /// <summary>
        /// Creates the document with its first page ready, so the first section header and the SWT
        /// table land on that page.
        /// </summary>
        public PDFModel()
        {
            document = new PdfDocument();
            page = document.Pages.Add();
            graphics = page.Graphics;
            font = new PdfStandardFont(PdfFontFamily.Helvetica, 8);
        }

        /// <summary>
        /// Collects the report data and lets the platform plugin render and store the PDF,
        /// returning whatever success flag the plugin reports.
        /// </summary>
        public bool CreatePDF(UserProject Project)
        {
            OptionsClass options;
            OptionsLabels optionsLabels;
            List<SWTClass> SWTs;
            SWTLabels SWTLabels;

            // The out parameters are filled in one pass so that the labels and values handed to
            // the plugin come from the same project state.
            CreatePDFData(Project, out options, out optionsLabels, out SWTs, out SWTLabels);

            return Plugin.CreatePDF.CrossCreatePDF.Current.CreatePDF(optionsLabels, options, SWTLabels, SWTs, OEMModel.AppName);
        }

        /// <summary>
        /// Builds the four data objects that the plugin path needs. Each SWT of the project is
        /// converted to its UI form, numbered from 1 in list order, then copied into a plain
        /// SWTClass. For RC clocks the channel, type, time and function texts are rewritten into
        /// the form shown below.
        /// </summary>
        public void CreatePDFData(UserProject Project, out OptionsClass options, out OptionsLabels optionsLabels, out List<SWTClass> SWTs, out SWTLabels SWTLabels)
        {
            options = CreateOptionsFromProject(Project);
            optionsLabels = CreateOptionsLabels;
            SWTs = new List<SWTClass>();
            SWTLabels = CreateSWTLabels;

            // Intermediate list of display-ready SWTs produced by the shared converter, one entry
            // per project SWT and in the same order.
            var SWTList = new List<SWTForUIClass>();

            // The index i + 1 is passed as the running number, so the first SWT is shown as number
            // 1 even when the list is filtered later.
            for (int i = 0; i < Project.UserSWTList.Count(); i++)
            {
                SWTList.Add(SWTToUIConverter.ConvertSWTForUI(Project.UserSWTList.ElementAt(i), i + 1, false, false));
            }

            // Only SWTs that are not in century view are copied, so the output list can be shorter
            // than the project list.
            foreach (var itemSWT in SWTList)
            {
                var SWT = new SWTClass();

                // Century-view entries are skipped entirely, with no placeholder row.
                if (!itemSWT._CenturyView)
                {
                    SWT.Channel = itemSWT._kanal;
                    SWT.ID = itemSWT._schaltZeitID;
                    SWT.Impuls = itemSWT._Impuls;
                    SWT.StartDate = itemSWT._startDatum;
                    SWT.StopDate = itemSWT._stopDatum;
                    SWT.StopTime = itemSWT._stopZeit;
                    SWT.SWTFunction = itemSWT._Schaltfunktion;
                    SWT.SWTTime = itemSWT._schaltzeit;
                    SWT.SWTType = itemSWT._Schalttyp;
                    SWT.Weekdays = itemSWT._wochentage;
                    // When no special function is active, the column shows "--" instead of the
                    // stored text.
                    SWT.SpecialFunction = itemSWT._IsSpecialFunctionActive ? itemSWT._Sonderfunktion : "--";

                    // RC clocks reuse the channel and type columns with different meanings, so
                    // their values are translated here before being added.
                    if (Project.ClockSettings.clockFunctions.IsRCClock)
                    {
                        // Channel letters are matched against the localized letter resources;
                        // channel A is shown as the "Auf" text and channel B as the "Ab" text, and
                        // any other channel keeps its letter.
                        if (SWT.Channel.Equals(AppResources.Localization.Buchstabe_A))
                        {
                            SWT.Channel = AppResources.Localization.SchaltFunktion_Auf;
                        }
                        else if (SWT.Channel.Equals(AppResources.Localization.Buchstabe_B))
                        {
                            SWT.Channel = AppResources.Localization.SchaltFunktion_Ab;
                        }

                        // Only standard-type SWTs are reclassified. The function text is compared
                        // against upper-cased resource strings, so only an exact upper-case match
                        // takes the branches below.
                        if (SWT.SWTType.Equals(AppResources.Localization.SchaltzeitTyp_Standard))
                        {
                            // An off switching time has no time of its own, so its type becomes
                            // "-" and its time is shown as "--:--".
                            if (SWT.SWTFunction.Equals(AppResources.Localization.SchaltzeitFunktion_Aus.ToUpper()))
                            {
                                SWT.SWTType = "-";
                                SWT.SWTTime = "--:--";
                            }
                            else if (SWT.SWTFunction.Equals(AppResources.Localization.SchaltzeitFunktion_Astro_Aus.ToUpper()) ||
                                SWT.SWTFunction.Equals(AppResources.Localization.SchaltzeitFunktion_Astro_Ein.ToUpper()))
                            {
                                // Astro on and astro off functions are both reported as type
                                // "Astro", with the stored time turned into an offset value.
                                SWT.SWTType = "Astro";

                                // TimeSpan.Parse throws if the switching-time text is not in a
                                // time format, which would stop the whole data build.
                                TimeSpan timeT = TimeSpan.Parse(itemSWT._schaltzeit);
                                int minutes = timeT.Hours * 60 + timeT.Minutes;

                                // The stored time is read as minutes with 90 subtracted. For
                                // example, "01:00" gives 60 - 90 = -30 and prints "Offset -30
                                // min", and "02:15" gives 135 - 90 = 45 and prints "Offset 45
                                // min". The "00" format pads single digits, so 5 prints as "05".
                                SWT.SWTTime = "Offset " + string.Format("{0:00}", minutes - 90) + " min";
                            }
                            else
                            {
                                // Any other standard function keeps its time and is labelled
                                // "Fix".
                                SWT.SWTType = "Fix";
                            }
                        }

                        // For RC clocks the function column is cleared after it has been used to
                        // choose the type, so only the rewritten type and time describe the entry.
                        SWT.SWTFunction = "";
                    }

                    SWTs.Add(SWT);
                }
            }
        }

        /// <summary>
        /// Builds a fresh set of localized captions for the options section on every read. Labels
        /// built by appending ":" or an input number such as " 1:" end in a colon, while the ones
        /// coalesced with "" are used as they are.
        /// </summary>
        private static OptionsLabels CreateOptionsLabels
        {
            get
            {
                return new OptionsLabels
                {
                    CountryLabel = AppLanguages.AppResources.Options.Localization.Options_TextLand,
                    Cycle1Label = AppResources.Localization.SchaltzeitFunktion_Zyklus1,
                    Cycle2Label = AppResources.Localization.SchaltzeitFunktion_Zyklus2,
                    Cycle3Label = AppResources.Localization.SchaltzeitFunktion_Zyklus3,
                    Cycle4Label = AppResources.Localization.SchaltzeitFunktion_Zyklus4,
                    GMTLabel = AppLanguages.AppResources.Options.Localization.Options_TextGMT,
                    LanguageLabel = AppLanguages.AppResources.Options.Localization.Options_TextUhrensprache,
                    LatitudeLabel = AppLanguages.AppResources.Options.Localization.Options_TextBreite,
                    LongitudeLabel = AppLanguages.AppResources.Options.Localization.Options_TextLaenge,
                    OptionsLabel = AppResources.Localization.Headline_Options,
                    PosMethodLabel = AppLanguages.AppResources.Options.Localization.Options_TextPosMethod,
                    ProjectLabel = AppLanguages.AppResources.Notifications.Localization.Projekt_Headline,
                    RandomLabel = AppResources.Localization.Label_Zufallsfunktion,
                    SchaltuhrLabel = AppLanguages.AppResources.Notifications.Localization.AD_Error_Uhrentyp,
                    SettingsLabel = AppResources.Localization.Settings,
                    SummerTimeLabel = AppLanguages.AppResources.Options.Localization.Options_TextSommerWinter,
                    ZIPLabel = AppLanguages.AppResources.Options.Localization.Options_TextPLZ,

                    DisplaybeleuchtungLabel = AppResources.RC_Localization.Localization.DisplayBeleuchtung + ":",
                    SperrzeitMorgensLabel = AppResources.RC_Localization.Localization.SperrzeitMorgens + ":",
                    SperrzeitAbendsLabel = AppResources.RC_Localization.Localization.SperrzeitAbends + ":",
                    AbfahrdauerLabel = AppResources.RC_Localization.Localization.AbfahrDauer + ":",
                    RueckfahrimpulsLabel = AppResources.RC_Localization.Localization.RueckfahrImpuls + ":",

                    OutputModeLabel = AppResources.RC_Localization.Localization.extInput_Bedienmodus_Label ?? "",

                    ExtInput1Label = AppResources.RC_Localization.Localization.extInputLabel + " 1:",
                    ExtInput2Label = AppResources.RC_Localization.Localization.extInputLabel + " 2:",
                    ExtInput3Label = AppResources.RC_Localization.Localization.extInputLabel + " 3:",
                    ExtInput4Label = AppResources.RC_Localization.Localization.extInputLabel + " 4:",
                    ExtInput_ModusLabel = AppResources.RC_Localization.Localization.InputMode_Label + ":",
                    ExtInput_FunctionLabel = AppResources.RC_Localization.Localization.extInputLabel + ":",
                    ExtInput_TimerLabel = AppResources.RC_Localization.Localization.StairwayTimer ?? "",
                    ExtInput_OffWarningLabel = AppResources.RC_Localization.Localization.OffWarning ?? "",
                    ExtInput_SPActivationNumberLabel = AppResources.Localization.ExtInput_SP_Activation ?? "",
                    ExtInput_StairwayInputFunctionLabel = AppResources.Localization.ExtInputRetriggerLabel ?? "",
                };
            }
        }

        /// <summary>
        /// Builds the localized column captions for the SWT table, together with comparison texts
        /// that are also handed to the plugin.
        /// </summary>
        private static SWTLabels CreateSWTLabels
        {
            get
            {
                // Comp_CylceLable removes the last two characters of the first cycle label, so a
                // label of eight characters keeps its first six; a label shorter than two
                // characters would make Substring throw. Comp_SPActivation is upper-cased, like
                // the function texts compared in CreatePDFData.
                return new SWTLabels
                {
                    ChannelLabel = AppResources.Localization.Kanal,
                    ImpulsLabel = AppResources.Localization.SchaltzeitFunktion_Impuls,
                    StartDateLabel = AppResources.Localization.StartDatum,
                    StopDateLabel = AppResources.Localization.StopDatum,
                    StopTimeLabel = AppResources.Localization.StopZeit,
                    SWTCountLabel = AppResources.Options.Localization.Options_TextSWT,
                    SWTFunctionLabel = AppResources.Localization.Schaltfunktion,
                    SWTTimeLabel = AppResources.Localization.Schaltzeit,
                    SWTTypeLabel = AppResources.Localization.Schalttyp,
                    WeekdaysLabel = AppResources.Localization.Wochentage,
                    SpecialFunctionLabel = AppResources.Localization.SchaltzeitSonderfunktion,

                    Comp_ImpulsLabel = AppResources.Localization.SchaltzeitFunktion_Impuls,
                    Comp_StandardLabel = AppResources.Localization.SchaltzeitTyp_Standard,
                    Comp_ZusatzLabel = AppResources.Localization.SchaltzeitTyp_Zusatz,
                    Comp_ExtraLabel = AppResources.Localization.Schaltfunktion_Extra,
                    Comp_CylceLable = AppResources.Localization.SchaltzeitFunktion_Zyklus1.Substring(0, AppResources.Localization.SchaltzeitFunktion_Zyklus1.Length - 2),
                    Comp_SPActivation = AppResources.Localization.SchaltzeitFunktion_Aktivierung.ToUpper()
                };
            }
        }

        /// <summary>
        /// Copies the project's clock options and settings into display strings and visibility
        /// flags, then builds the external-input views for clocks that have external inputs.
        /// </summary>
        private static OptionsClass CreateOptionsFromProject(UserProject Project)
        {
            // Each cycle's Available and Active flags are both taken from its Aktiv value. Pulse
            // and pause are printed as hh:mm:ss from the TimeSpan's Hours, Minutes and Seconds, so
            // 1 h 5 min 30 s gives "01:05:30" and whole days are not shown. GMT is the stored
            // value divided by 2, so a stored 3 prints as 1.5, with the current culture's decimal
            // separator. IsCoordinates covers both the degree and the decimal WGS84 position
            // methods.
            var options = new OptionsClass
            {
                Country = Project.ClockOptions.Country,
                Cycle1Available = Project.ClockOptions.Cycle1.Aktiv,
                Cycle2Available = Project.ClockOptions.Cycle2.Aktiv,
                Cycle3Available = Project.ClockOptions.Cycle3.Aktiv,
                Cycle4Available = Project.ClockOptions.Cycle4.Aktiv,
                Cycle1Active = Project.ClockOptions.Cycle1.Aktiv,
                Cycle2Active = Project.ClockOptions.Cycle2.Aktiv,
                Cycle3Active = Project.ClockOptions.Cycle3.Aktiv,
                Cycle4Active = Project.ClockOptions.Cycle4.Aktiv,
                Cycle1Puls = $"{Project.ClockOptions.Cycle1.Puls.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle1.Puls.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle1.Puls.Seconds:00}",
                Cycle2Puls = $"{Project.ClockOptions.Cycle2.Puls.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle2.Puls.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle2.Puls.Seconds:00}",
                Cycle3Puls = $"{Project.ClockOptions.Cycle3.Puls.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle3.Puls.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle3.Puls.Seconds:00}",
                Cycle4Puls = $"{Project.ClockOptions.Cycle4.Puls.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle4.Puls.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle4.Puls.Seconds:00}",
                Cycle1Pause = $"{Project.ClockOptions.Cycle1.Pause.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle1.Pause.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle1.Pause.Seconds:00}",
                Cycle2Pause = $"{Project.ClockOptions.Cycle2.Pause.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle2.Pause.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle2.Pause.Seconds:00}",
                Cycle3Pause = $"{Project.ClockOptions.Cycle3.Pause.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle3.Pause.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle3.Pause.Seconds:00}",
                Cycle4Pause = $"{Project.ClockOptions.Cycle4.Pause.Hours:00}" + ":" + $"{Project.ClockOptions.Cycle4.Pause.Minutes:00}" + ":" + $"{Project.ClockOptions.Cycle4.Pause.Seconds:00}",
                GMT = ((double)Project.ClockOptions.GMT / 2).ToString() ?? "",
                IsAstro = Project.ClockSettings.clockFunctions.Schalttypen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schalttypen.Astro) ? true : false,
                IsCoordinates = Project.ClockOptions.PosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.Coordinates_WGS84 ||
                    Project.ClockOptions.PosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.DecimalCoordinates_WGS84 ? true : false,
                IsCountryZip = Project.ClockOptions.PosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.Country_ZIP ? true : false,
                LanguageAvailable = Project.ClockSettings.clockOptions.IsLanguageAvailable,
                Language = OptionsToUIConverter.DecodeEnumLanguageToString(Project.ClockOptions.Language),
                Latitude = Project.ClockOptions.Latitude.ToString(),
                Longitude = Project.ClockOptions.Longitude.ToString(),
                PosMethod = OptionsToUIConverter.DecodeEnumPosMethodToString(Project.ClockOptions.PosMethod),
                ProjectName = Project.ProjectName,
                RandomAvailable = Project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Random) ? true : false,
                Random = Project.ClockOptions.Random,
                Schaltuhr = Project.ClockName,
                SummerTime = OptionsToUIConverter.DecodeEnumSommerWinterToString(Project.ClockOptions.SummerTime),
                ZIP = Project.ClockOptions.ZIPString,

                DisplaybeleuchtungAvailable = Project.ClockSettings.clockOptions.DisplaybeleuchtungAvailable,
                Displaybeleuchtung = RCOptionen.ConvertRCOptionsIntToString(Project.ClockSettings.clockOptions.DisplayBeleuchtungTime, RCOptionen.RCOptionsEnum.Displaybeleuchtung),
                AbfahrdauerAvailable = Project.ClockSettings.clockOptions.IsAbfahrdauerAvailable,
                Abfahrdauer = RCOptionen.ConvertRCOptionsIntToString(Project.ClockSettings.clockOptions.AbfahrdauerTime, RCOptionen.RCOptionsEnum.Abfahrdauer),
                SperrzeitAbendsAvailable = Project.ClockSettings.clockOptions.IsAstroBlockingAvailable,
                SperrzeitAbends = RCOptionen.ConvertRCOptionsIntToString(Project.ClockSettings.clockOptions.SperrzeitAbends, RCOptionen.RCOptionsEnum.Sperrzeitabends),
                SperrzeitMorgensAvailable = Project.ClockSettings.clockOptions.IsAstroBlockingAvailable,
                SperrzeitMorgens = RCOptionen.ConvertRCOptionsIntToString(Project.ClockSettings.clockOptions.SperrzeitMorgens, RCOptionen.RCOptionsEnum.Sperrzeitmorgens),
                RueckfahrimpulsAvailable = Project.ClockSettings.clockOptions.IsRueckfahrImpulsAvailable,
                Rueckfahrimpuls = RCOptionen.ConvertRCOptionsIntToString(Project.ClockSettings.clockOptions.RückfahrimpulsTime, RCOptionen.RCOptionsEnum.Rueckfahrimpuls),

                OutputModeVisible = Project.ClockSettings.clockOptions.AvailableOutputModes.Count > 0 ? true : false,
                OutputModeValue = OptionsToUIConverter.DecodeEnumOuputModesToString(Project.ClockSettings.clockOptions.RCOutputMode),
            };

            // When the clock has no external input, IsExtInputAvailable and the four ExtInput
            // objects keep whatever defaults OptionsClass gives them.
            if (Project.ClockSettings.clockOptions.IsExternalInputAvailable)
            {
                options.IsExtInputAvailable = Project.ClockSettings.clockOptions.IsExternalInputAvailable;

                // One input is assumed by default; the clock with the exact name "EA 36.22 pro4
                // [RC]" keeps that single input, and every other clock uses its configured channel
                // count.
                int channelCount = 1;
                // string.Equals is an exact, case-sensitive comparison, so any variation of this
                // name takes the configured count instead.
                if (!Project.ClockSettings.ClockName.Equals("EA 36.22 pro4 [RC]"))
                {
                    channelCount = Project.ClockSettings.clockOptions.ExtInputChannelCount;
                }

                // Clocks whose settings name contains "SC 88." or "SC 98." get all four inputs
                // built with retrigger details, regardless of channelCount.
                if (Project.ClockSettings.ClockName.Contains("SC 88.") || Project.ClockSettings.ClockName.Contains("SC 98."))
                {
                    // CreateExtInputView fills in and returns the same object it is given, so
                    // these assignments keep the existing ExtInput instances.
                    options.ExtInput1 = CreateExtInputView(options.ExtInput1, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch1, true);
                    options.ExtInput2 = CreateExtInputView(options.ExtInput2, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch2, true);
                    options.ExtInput3 = CreateExtInputView(options.ExtInput3, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch3, true);
                    options.ExtInput4 = CreateExtInputView(options.ExtInput4, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch4, true);

                    // For these clocks inputs 1 to 3 are reduced to their active-state line by
                    // switching off all of their detail flags. AddExtInput likewise prints only
                    // the active row for them.
                    CombineExtInputsToOne(new List<ExtInputClass> { options.ExtInput1, options.ExtInput2, options.ExtInput3 });
                    // Input 4 stays visible with its full details; CreateExtInputView had already
                    // set it visible.
                    options.ExtInput4.IsThisExtInputVisible = true;
                }
                else
                {
                    // Same assignment as above, so this branch also leaves the flag true.
                    options.IsExtInputAvailable = Project.ClockSettings.clockOptions.IsExternalInputAvailable;

                    // Only the first channelCount inputs are built, and counts above 4 are
                    // ignored. Inputs that are not built keep their defaults, and the options
                    // table adds rows only for inputs marked visible.
                    for (int i = 1; i <= channelCount; i++)
                    {
                        switch (i)
                        {
                            case 1:
                                options.ExtInput1 = CreateExtInputView(options.ExtInput1, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch1, false);
                                break;
                            case 2:
                                options.ExtInput2 = CreateExtInputView(options.ExtInput2, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch2, false);
                                break;
                            case 3:
                                options.ExtInput3 = CreateExtInputView(options.ExtInput3, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch3, false);
                                break;
                            case 4:
                                options.ExtInput4 = CreateExtInputView(options.ExtInput4, Project.ClockSettings.clockOptions, Project.ClockSettings.clockOptions.ExtInput_Ch4, false);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return options;
        }

        /// <summary>
        /// Fills an ExtInputClass from one project input channel. It sets the visible flag, the
        /// active text (the "Aktiv" resource or "--"), the function, the mode and the off-warning,
        /// then sets the fields that belong to the input's function. The same instance is returned,
        /// so the caller's reference is updated in place.
        /// </summary>
        private static ExtInputClass CreateExtInputView(ExtInputClass ExtInput, Plugin.Clocks.ClockOptions Visiblitys, Plugin.Clocks.ExtInputChannel ProjectExtInput, bool RetiggerActive = false)
        {
            // Any input that passes through here is marked visible, and CreateOptionsTable uses
            // that flag to decide whether the input gets rows.
            ExtInput.IsThisExtInputVisible = true;
            ExtInput.ExtInputActiveState = ProjectExtInput.IsExtInputActive ? AppResources.Localization.Aktiv_Label : "--";
            ExtInput.IsFunctionVisible = Visiblitys.IsExtInputFunctionVisible;
            ExtInput.Function = OptionsToUIConverter.DecodeExtInputFunctionToString(ProjectExtInput.ExternalInputFunction);
            ExtInput.IsModusVisible = true; // zur Zeit immer sichtbar
            ExtInput.Modus = OptionsToUIConverter.DecodeExtInputModeToString(ProjectExtInput.ExternalInputMode);
            // The off-warning is only flagged visible for the stairway function; its text is still
            // filled for every function.
            ExtInput.IsOffwarningVisible = (ProjectExtInput.ExternalInputFunction == Plugin.Clocks.ExternalInputClass.en_InputFunction.OnTrepHaus) ? true : false;
            ExtInput.Offwarning = OptionsToUIConverter.DecodeoBoolToString(ProjectExtInput.StairwayOffWarning);

            // Only four functions set extra fields. Any other function leaves the timer, retrigger
            // and SP flags at the values the object already had.
            switch (ProjectExtInput.ExternalInputFunction)
            {
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.OnTrepHaus:
                    ExtInput.IsTimerVisible = true;
                    // TimerTime is read as seconds and formatted hh:mm:ss, so 3725 gives
                    // "01:02:05". The hh part holds hours within a day only, so days are not
                    // shown.
                    TimeSpan t = TimeSpan.FromSeconds(ProjectExtInput.TimerTime);
                    ExtInput.Time = t.ToString(@"hh\:mm\:ss") ?? "";
                    // Retrigger details are added only for the SC 88 and SC 98 clocks, which pass
                    // true; the other clocks leave the stairway-function fields unchanged.
                    if (RetiggerActive)
                    {
                        ExtInput.IsStairwayInputFunctionVisible = true;
                        ExtInput.StairwayInputFunction = OptionsToUIConverter.DecodeExtInputRetriggerFunctionToString(ProjectExtInput.ReTrigger);
                    }
                    break;
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.OnTimer:
                    ExtInput.IsTimerVisible = true;
                    TimeSpan t1 = TimeSpan.FromSeconds(ProjectExtInput.TimerTime);
                    ExtInput.Time = t1.ToString(@"hh\:mm\:ss") ?? "";
                    break;
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.SWT_Off:
                    ExtInput.IsTimerVisible = false;
                    break;
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.ActivateSP:
                    ExtInput.IsSPActivationVisible = true;
                    // The SP number is prefixed with "SP", so 2 gives "SP2".
                    ExtInput.SPActivationNumber = $"SP{ProjectExtInput.SP_Activation_Number}";
                    break;
            }

            return ExtInput;
        }

        /// <summary>
        /// Keeps each given input visible but turns off every detail flag, so these inputs show
        /// only their active state.
        /// </summary>
        private static void CombineExtInputsToOne(List<ExtInputClass> list)
        {
            foreach (var listItem in list)
            {
                listItem.IsThisExtInputVisible = true;
                listItem.IsFunctionVisible = false;
                listItem.IsModusVisible = false;
                listItem.IsOffwarningVisible = false;
                listItem.IsStairwayInputFunctionVisible = false;
                listItem.IsTimerVisible = false;
                listItem.IsSPActivationVisible = false;
            }
        }

        /// <summary>
        /// Renders the project with Syncfusion and writes it to PDFNameAndPath. The data is built
        /// first, then the header template (which also sets up the footer), the SWT section and
        /// table, and the settings and options on a new page. Each step reads and moves bounds, so
        /// this order decides where everything lands on the page.
        /// </summary>
        public void CreateSfPDF(UserProject Project, string PDFNameAndPath)
        {
            OptionsClass options;
            OptionsLabels optionsLabels;
            List<SWTClass> SWTs;
            SWTLabels SWTLabels;

            // Only the labels and options from this call are used below; the SWT table converts
            // the project list again on its own.
            CreatePDFData(Project, out options, out optionsLabels, out SWTs, out SWTLabels);

            // The header shows the project name above the clock name by joining them with a
            // newline.
            CreatePDFStartHeader(Project.ProjectName + "\n" + Project.ClockName);
            // The first section header is placed from the bounds left by the header: its Bottom of
            // 70 puts the band at y 80 to 110, and the table then starts at y 120.
            CreateNewSectionHeader("SWTs");
            CreateSWTTable(Project.UserSWTList, SWTLabels);
            CreateSettingsAndOptions(Project, optionsLabels, options);

            // The finished document is saved into memory first, so the file write below is a
            // single WriteAllBytes of the complete bytes.
            MemoryStream stream = new MemoryStream();
            document.Save(stream);
            // Close(true) also disposes the document, so this PDFModel cannot render a second
            // file; create a new instance for each one.
            document.Close(true);

            try
            {
                // On Android nothing is written to PDFNameAndPath; the bytes exist only in the
                // memory stream.
                if (Plugin.OS_Version.CrossOS_Version.Current.OS != Plugin.OS_Version.OSEnumClass.OSEnum.Android)
                {
                    File.WriteAllBytes(PDFNameAndPath, stream.ToArray());
                }
            }
            catch (System.Exception ex)
            {
                // An exception from the write is reported in an alert on the current main page and
                // is not rethrown, so the caller cannot tell that the file was not written.
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error creting PDF file", ex.Message ?? "", "Ok");
            }
        }

        /// <summary>
        /// Sets the document's top template: a 60-point coloured band starting 10 points down, with
        /// the header text on the left and the current date on the right, both in white 14-point
        /// Helvetica. It then adds the footer, which reuses the bounds set here.
        /// </summary>
        private void CreatePDFStartHeader(string HeaderText)
        {
            PdfBrush brush = new PdfSolidBrush(new PdfColor(126, 151, 173));
            // Besides sizing the band, this assignment leaves bounds with Bottom 70, which the
            // first section header uses as its starting point.
            bounds = new RectangleF(0, 10, graphics.ClientSize.Width, 60);
            // A page template element is repeated on every page of the document, so every page
            // gets this header.
            PdfPageTemplateElement header = new PdfPageTemplateElement(this.bounds);
            header.Graphics.DrawRectangle(brush, bounds);

            PdfFont titleFont = new PdfStandardFont(PdfFontFamily.Helvetica, 14);
            PdfTextElement titleElement = new PdfTextElement(HeaderText, titleFont);
            titleElement.Brush = PdfBrushes.White;

            header.Graphics.DrawString(HeaderText, titleFont, titleElement.Brush, new PointF(10, bounds.Top + 8));


            // The date uses the full month name of the current culture.
            string strCurrentsDate = DateTime.Now.ToString("dd.MMMM.yyyy");
            SizeF size = titleFont.MeasureString(strCurrentsDate);
            // The date is right-aligned with a 10-point margin: it starts at the client width
            // minus the text width minus 10, so a 515-point width and a 120-point text start it at
            // x 385.
            PointF location = new PointF(graphics.ClientSize.Width - size.Width - 10, bounds.Top + 8);
            header.Graphics.DrawString(strCurrentsDate, titleFont, titleElement.Brush, location);

            // The template is assigned only after it has been drawn on.
            document.Template.Top = header;

            // The footer must be created here, while bounds still holds the header rectangle,
            // because it takes its size from bounds.
            CreatePDFFooter();
        }

        /// <summary>
        /// Adds a bottom template with "page/total" numbering in 7-point black Helvetica, so the
        /// second of three pages reads "2/3".
        /// </summary>
        private void CreatePDFFooter()
        {
            // The footer has the same rectangle as the header band (full width, 60 points high),
            // because bounds still holds it.
            PdfPageTemplateElement footer = new PdfPageTemplateElement(this.bounds);
            PdfStandardFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 7);
            PdfBrush brush = new PdfSolidBrush(Color.Black);
            PdfPageNumberField pageNumber = new PdfPageNumberField(font, brush);
            PdfPageCountField count = new PdfPageCountField(font, brush);
            // The number and count fields are resolved by Syncfusion when the page is written, so
            // the total counts pages added after this call as well.
            PdfCompositeField compositeField = new PdfCompositeField(font, brush, "{0}/{1}", pageNumber, count);
            compositeField.Bounds = footer.Bounds;
            // The number sits at a fixed point (470, 40) inside the footer rather than being
            // measured against the page width.
            compositeField.Draw(footer.Graphics, new PointF(470, 40));
            document.Template.Bottom = footer;
        }

        /// <summary>
        /// Draws a full-width, 30-point coloured band with white 14-point title text, 10 points
        /// below the current bounds, on the current page. It then leaves bounds on that band, so
        /// the next table starts 10 points under it.
        /// </summary>
        private void CreateNewSectionHeader(string HeaderText)
        {
            PdfBrush brush = new PdfSolidBrush(new PdfColor(126, 151, 173));
            // Example: a previous Bottom of 70 gives a band from y 80 to 110, and Bottom becomes
            // 110.
            bounds = new RectangleF(0, bounds.Bottom + 10, graphics.ClientSize.Width, 30);
            graphics.DrawRectangle(brush, bounds);

            PdfFont titleFont = new PdfStandardFont(PdfFontFamily.Helvetica, 14);
            PdfTextElement titleElement = new PdfTextElement(HeaderText, titleFont);
            titleElement.Brush = PdfBrushes.White;

            // The title is drawn 10 points in and 8 points below the band's top edge.
            titleElement.Draw(page, new PointF(10, bounds.Top + 8));

        }

        /// <summary>
        /// Returns an empty light table with 7-point Helvetica and no cell borders. Rows alternate
        /// between black text on white and white text on dark gray. The callers add the columns and
        /// set the header flag.
        /// </summary>
        private PdfLightTable CreateDefaultTableSettings()
        {
            PdfLightTable pdfLightTable = new PdfLightTable();

            PdfStandardFont font8 = new PdfStandardFont(PdfFontFamily.Helvetica, 7);
            // This style is set as the alternate style below, giving the dark-gray rows of the
            // alternating pattern.
            PdfCellStyle altStyle = new PdfCellStyle(font8, PdfBrushes.White, PdfPens.Transparent);
            PdfCellStyle defaultStyle = new PdfCellStyle(font8, PdfBrushes.Black, PdfPens.Transparent);
            altStyle.BackgroundBrush = PdfBrushes.DarkGray;
            defaultStyle.BackgroundBrush = PdfBrushes.White;
            pdfLightTable.Style.AlternateStyle = altStyle;
            pdfLightTable.Style.DefaultStyle = defaultStyle;

            return pdfLightTable;
        }

        /// <summary>
        /// Draws the SWT table with eleven fixed columns. Each project SWT is converted again
        /// through the shared converter, numbered from 1, and sent to a row helper chosen by its
        /// type and function. The RC rewriting done in CreatePDFData does not affect this table.
        /// </summary>
        private void CreateSWTTable(SWTListClass SWTs, SWTLabels Labels)
        {
            var pdfGrid = CreateDefaultTableSettings();

            // The column order here must match the order of values in all four row helpers, which
            // each fill exactly eleven cells.
            pdfGrid.Columns.Add(new PdfColumn(Labels.SWTCountLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.ChannelLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.SWTTypeLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.SWTFunctionLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.SWTTimeLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.StartDateLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.StopDateLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.StopTimeLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.WeekdaysLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.ImpulsLabel));
            pdfGrid.Columns.Add(new PdfColumn(Labels.SpecialFunctionLabel));

            pdfGrid.Style.ShowHeader = true;

            // SWTs are numbered by their position in the project list, so SWTs that produce no row
            // leave gaps in the numbers.
            for (int i = 0; i < SWTs.Count(); i++)
            {
                SWTForUIClass SWT = SWTToUIConverter.ConvertSWTForUI(SWTs[i], i + 1, false, false);

                // The type and function are read from the raw project SWT, while the row values
                // come from its converted UI form.
                switch (SWTs[i].Schalttyp)
                {
                    // Group switching times use the date-time layout, with no weekday or impulse
                    // values.
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Gruppenschaltzeit:
                        CreateStandardDateTimeRowItem(pdfGrid, SWT);
                        break;
                    // RC switching times use the impulse layout with a start date when their
                    // function is Impuls, and the date-time layout otherwise.
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.RCSchaltzeit:
                        if (SWTs[i].Schaltfunktion == Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Impuls)
                        {
                            ImpulsDateTimeRow(pdfGrid, SWT);
                        }
                        else
                        {
                            CreateStandardDateTimeRowItem(pdfGrid, SWT);
                        }
                        break;
                    // Standard, astro and offset types share one decision on the switching
                    // function.
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Standard:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astro_MitRandomisierung:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Offset:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Offset_MitRandomisierung:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_rampenartig_mit_Pu_Amax_Pu_Amin_Dimmer:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_nach_SP1_Gesamtschaltzeit:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_nach_SP1_offline:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_nach_SP1_Echtzeit:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_rampenartig_PMin_Dimmer:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_rampenartig_PMin_PMax_Dimmer:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_rampenartig_PMin_PMax_Dimmer_PMinTP:
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Astroschaltzeit_mit_Dimmertoleranzzeit:
                        switch (SWTs[i].Schaltfunktion)
                        {
                            // These functions fall through to break and produce no row.
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Zustandsabfrage_in_Station:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.DMX_Befehl_anfordern:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.GC_an_DLM:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Dazwischen:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Zufallsfunktion:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.NichtZugewiesen:
                                break;
                            // Impulse functions add the weekday row with the impulse column
                            // filled.
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Impuls:
                                StandardImpulsRow(pdfGrid, SWT);
                                break;
                            // Plain on/off, PWM, ramp, dimmer and SK functions get the weekday row
                            // without dates or impulse.
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Ein:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Schaltzeitmitte:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Aus:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.PWM:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Rampe_AUF:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Rampe_AB:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Laengste_Rampe_RB:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Rampe_AUF_AB:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Dimmer_PID_AUF:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.Dimmer_PID_AB:
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.SK:
                                CreateStandardRowItem(pdfGrid, SWT);
                                break;
                            // Standard-with-date uses the date-time layout instead of weekdays.
                            case Plugin.Clocks.SchaltfunktionClass.en_UsedSchaltfunktion.StandardMitDatum:
                                CreateStandardDateTimeRowItem(pdfGrid, SWT);
                                break;
                        }
                        break;
                    // Photo switching times always use the weekday layout, whatever their
                    // function.
                    case Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Fotoschaltzeit:
                        CreateStandardRowItem(pdfGrid, SWT);
                        break;
                    // SWTs of any type not listed here produce no row.
                    default:
                        break;
                }
            }

            // One shared format centres all cells both horizontally and vertically.
            var column = new PdfStringFormat();
            column.Alignment = PdfTextAlignment.Center;
            column.LineAlignment = PdfVerticalAlignment.Middle;
            for (int i = 0; i < pdfGrid.Columns.Count; i++)
            {
                pdfGrid.Columns[i].StringFormat = column;
            }

            PdfGridCellStyle gridCellStyle = new PdfGridCellStyle();
            gridCellStyle.Borders.Left.Color = new PdfColor(Color.Black);
            gridCellStyle.Borders.Right.Color = new PdfColor(Color.Black);

            // The table is drawn 10 points below the section band, without moving bounds
            // afterwards; the settings that follow start on a new page, which resets bounds.
            pdfGrid.Draw(page, new PointF(0, bounds.Bottom + 10));
        }

        /// <summary>
        /// Row layout with start date, stop date and stop time, leaving the weekday and impulse
        /// columns empty.
        /// </summary>
        private void CreateStandardDateTimeRowItem(PdfLightTable grid, SWTForUIClass SWT)
        {
            grid.Rows.Add(new object[]
                {
                    SWT._schaltZeitID,
                    SWT._kanal,
                    SWT._Schalttyp,
                    SWT._Schaltfunktion,
                    SWT._schaltzeit,
                    SWT._startDatum,
                    SWT._stopDatum,
                    SWT._stopZeit,
                    "",
                    "",
                    SWT._Sonderfunktion
                });
        }

        /// <summary>
        /// Row layout with the start date and impulse, leaving stop date, stop time and weekdays
        /// empty.
        /// </summary>
        private void ImpulsDateTimeRow(PdfLightTable grid, SWTForUIClass SWT)
        {
            grid.Rows.Add(new object[]
                {
                    SWT._schaltZeitID,
                    SWT._kanal,
                    SWT._Schalttyp,
                    SWT._Schaltfunktion,
                    SWT._schaltzeit,
                    SWT._startDatum,
                    "",
                    "",
                    "",
                    SWT._Impuls,
                    SWT._Sonderfunktion
                });
        }

        /// <summary>
        /// Row layout with weekdays only, leaving all date, stop-time and impulse columns empty.
        /// </summary>
        private void CreateStandardRowItem(PdfLightTable grid, SWTForUIClass SWT)
        {
            grid.Rows.Add(new object[]
                {
                    SWT._schaltZeitID,
                    SWT._kanal,
                    SWT._Schalttyp,
                    SWT._Schaltfunktion,
                    SWT._schaltzeit,
                    "",
                    "",
                    "",
                    SWT._wochentage,
                    "",
                    SWT._Sonderfunktion
                });
        }

        /// <summary>
        /// Row layout with weekdays and impulse, leaving the date and stop-time columns empty.
        /// </summary>
        private void StandardImpulsRow(PdfLightTable grid, SWTForUIClass SWT)
        {
            grid.Rows.Add(new object[]
                {
                    SWT._schaltZeitID,
                    SWT._kanal,
                    SWT._Schalttyp,
                    SWT._Schaltfunktion,
                    SWT._schaltzeit,
                    "",
                    "",
                    "",
                    SWT._wochentage,
                    SWT._Impuls,
                    SWT._Sonderfunktion
                });
        }

        /// <summary>
        /// Puts settings and options on a new page, with the settings table first so that the
        /// options section starts below the bounds it leaves.
        /// </summary>
        private void CreateSettingsAndOptions(UserProject project, OptionsLabels optionsLabels, OptionsClass options)
        {
            AddNewPage();
            CreateSettings(project, optionsLabels, options);
            CreateOptions(project, optionsLabels, options);
        }

        /// <summary>
        /// Moves drawing to a newly added page and resets bounds to a 30-point strip at the top of
        /// it, so the next section header starts at y 40.
        /// </summary>
        private void AddNewPage()
        {
            page = document.Pages.Add();
            graphics = page.Graphics;
            // Only Bottom matters for the next step: 30 plus the 10-point gap places the following
            // header at y 40.
            bounds = new RectangleF(0, 0, graphics.ClientSize.Width, 30);
        }

        /// <summary>
        /// Adds the settings section header and then its table, in that order, because the table is
        /// placed from the header's bounds.
        /// </summary>
        private void CreateSettings(UserProject project, OptionsLabels optionsLabels, OptionsClass options)
        {
            CreateNewSectionHeader(optionsLabels.SettingsLabel);
            CreateSettingsTable(project, optionsLabels, options);
        }

        /// <summary>
        /// Builds a header-less two-column label/value table. It holds the clock language if
        /// available, summer time, one row per channel function, and the position rows when offset
        /// switching is possible. After drawing, the table moves bounds down by an estimate of 10
        /// points per row.
        /// </summary>
        private void CreateSettingsTable(UserProject project, OptionsLabels Labels, OptionsClass Options)
        {
            var pdfGrid = CreateDefaultTableSettings();

            pdfGrid.Columns.Add(new PdfColumn(""));
            pdfGrid.Columns.Add(new PdfColumn(""));

            pdfGrid.Style.ShowHeader = false;

            // Checked on the clock settings rather than on Options.LanguageAvailable; both read
            // the same property.
            if (project.ClockSettings.clockOptions.IsLanguageAvailable)
            {
                AddSingleItem(Labels.LanguageLabel, Options.Language, pdfGrid);
            }

            AddSingleItem(Labels.SummerTimeLabel, Options.SummerTime, pdfGrid);

            // Each channel function adds one row, in the order the clock settings list them.
            if (project.ClockSettings.clockFunctions.ChannelFunctions.Count() > 0)
            {
                foreach (var channelFunction in project.ClockSettings.clockFunctions.ChannelFunctions)
                {
                    // Channel A's label is the starting value, so a channel value outside A to D
                    // is shown as channel A.
                    string channel = AppResources.Localization.Kanal + " A";

                    switch (channelFunction.Channel)
                    {
                        case Plugin.Clocks.Channels.A:
                            channel = AppResources.Localization.Kanal + " A";
                            break;
                        case Plugin.Clocks.Channels.B:
                            channel = AppResources.Localization.Kanal + " B";
                            break;
                        case Plugin.Clocks.Channels.C:
                            channel = AppResources.Localization.Kanal + " C";
                            break;
                        case Plugin.Clocks.Channels.D:
                            channel = AppResources.Localization.Kanal + " D";
                            break;
                        default:
                            break;
                    }
                    // The row value is the decoded name of the channel's current function.
                    string state = SWTToUIConverter.DecodeCurrentChannelFunctionType(channelFunction.CurrentFunction);

                    AddSingleItem(channel, state, pdfGrid);
                }
            }

            // Position rows appear if the clock offers the offset function at all, or if any
            // channel currently runs it.
            if (project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(Plugin.Clocks.ClockFunctions.en_Available_Schaltfunktionen.Offset) ||
                    project.ClockSettings.clockFunctions.ChannelFunctions.Any(x => x.CurrentFunction == Plugin.Clocks.Available_Functions.Offset))
            {
                AddAstro(project, Labels, Options, pdfGrid);
            }


            var column = new PdfStringFormat();
            column.Alignment = PdfTextAlignment.Center;
            column.LineAlignment = PdfVerticalAlignment.Middle;
            for (int i = 0; i < pdfGrid.Columns.Count; i++)
            {
                pdfGrid.Columns[i].StringFormat = column;
            }

            // The table is drawn 10 points below the settings header band.
            pdfGrid.Draw(page, new PointF(0, bounds.Bottom + 10));
            // The real table height is not measured: bounds is moved down by 10 points per row and
            // keeps its 30-point height. Starting from Bottom 70 with 4 rows, the new top is 110
            // and the new Bottom is 140, so the options header starts at y 150.
            bounds = new RectangleF(new PointF(bounds.Left, bounds.Bottom + (pdfGrid.Rows.Count * 10)), bounds.Size);
        }

        /// <summary>
        /// Adds one two-cell row: the label in the first column and the value in the second.
        /// </summary>
        private void AddSingleItem(string Label, string Option, PdfLightTable pdfGrid)
        {
            pdfGrid.Rows.Add(new object[] { Label, Option });
        }

        /// <summary>
        /// Adds the rows that match the project's position method: country and ZIP, or latitude,
        /// longitude and GMT for either coordinate format.
        /// </summary>
        private void AddAstro(UserProject project, OptionsLabels Labels, OptionsClass Options, PdfLightTable pdfGrid)
        {
            switch (project.ClockOptions.PosMethod)
            {
                case Plugin.Clocks.ClockPosMethods.en_PosMethods.Country_ZIP:
                    pdfGrid.Rows.Add(new object[] { Labels.CountryLabel, Options.Country });
                    pdfGrid.Rows.Add(new object[] { Labels.ZIPLabel, Options.ZIP });
                    break;
                case Plugin.Clocks.ClockPosMethods.en_PosMethods.Coordinates_WGS84:
                case Plugin.Clocks.ClockPosMethods.en_PosMethods.DecimalCoordinates_WGS84:
                    pdfGrid.Rows.Add(new object[] { Labels.LatitudeLabel, Options.Latitude });
                    pdfGrid.Rows.Add(new object[] { Labels.LongitudeLabel, Options.Longitude });
                    pdfGrid.Rows.Add(new object[] { Labels.GMTLabel, Options.GMT });
                    break;
                // Any other position method adds no position rows.
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the options section header, then the options table below it.
        /// </summary>
        private void CreateOptions(UserProject project, OptionsLabels optionsLabels, OptionsClass Options)
        {
            CreateNewSectionHeader(optionsLabels.OptionsLabel);
            CreateOptionsTable(project, optionsLabels, Options);
        }

        /// <summary>
        /// Once inputs are available, an external-input block is added for each input that was
        /// built and marked visible.
        /// </summary>
        private void CreateOptionsTable(UserProject project, OptionsLabels optionsLabels, OptionsClass Options)
        {
            // Same two-column, header-less layout as the settings table.
            var pdfGrid = CreateDefaultTableSettings();

            pdfGrid.Columns.Add(new PdfColumn(""));
            pdfGrid.Columns.Add(new PdfColumn(""));

            pdfGrid.Style.ShowHeader = false;

            // Inputs are checked in order 1 to 4, so their blocks appear in channel order.
            if (Options.IsExtInputAvailable)
            {
                if (Options.ExtInput1.IsThisExtInputVisible)
                    AddExtInput(project, 0, optionsLabels, Options, pdfGrid);
                if (Options.ExtInput2.IsThisExtInputVisible)
                    AddExtInput(project, 1, optionsLabels, Options, pdfGrid);
                if (Options.ExtInput3.IsThisExtInputVisible)
                    AddExtInput(project, 2, optionsLabels, Options, pdfGrid);
                if (Options.ExtInput4.IsThisExtInputVisible)
                    AddExtInput(project, 3, optionsLabels, Options, pdfGrid);
            }

            // Both flags come from the same Aktiv value, so a listed cycle always shows the on
            // text.
            if (Options.Cycle1Available)
            {
                AddCycle(optionsLabels.Cycle1Label, Options.Cycle1Active ? AppResources.Localization.SchaltzeitFunktion_Ein : AppResources.Localization.SchaltzeitFunktion_Aus,
                    Options.Cycle1Puls, Options.Cycle1Pause, pdfGrid);
            }
            if (Options.Cycle2Available)
            {
                AddCycle(optionsLabels.Cycle2Label, Options.Cycle2Active ? AppResources.Localization.SchaltzeitFunktion_Ein : AppResources.Localization.SchaltzeitFunktion_Aus,
                    Options.Cycle2Puls, Options.Cycle2Pause, pdfGrid);
            }
            if (Options.Cycle3Available)
            {
                AddCycle(optionsLabels.Cycle3Label, Options.Cycle3Active ? AppResources.Localization.SchaltzeitFunktion_Ein : AppResources.Localization.SchaltzeitFunktion_Aus,
                    Options.Cycle3Puls, Options.Cycle3Pause, pdfGrid);
            }
            if (Options.Cycle4Available)
            {
                AddCycle(optionsLabels.Cycle4Label, Options.Cycle4Active ? AppResources.Localization.SchaltzeitFunktion_Ein : AppResources.Localization.SchaltzeitFunktion_Aus,
                    Options.Cycle4Puls, Options.Cycle4Pause, pdfGrid);
            }

            // The random row depends on the clock's availability flag, and its value shows the on
            // or off text from the project option.
            if (project.ClockSettings.clockOptions.IsRandomAvailable)
            {
                AddSingleItem(optionsLabels.RandomLabel, Options.Random ? AppResources.Localization.SchaltzeitFunktion_Ein : AppResources.Localization.SchaltzeitFunktion_Aus, pdfGrid);
            }

            var column = new PdfStringFormat();
            column.Alignment = PdfTextAlignment.Center;
            column.LineAlignment = PdfVerticalAlignment.Middle;
            for (int i = 0; i < pdfGrid.Columns.Count; i++)
            {
                pdfGrid.Columns[i].StringFormat = column;
            }

            // Any exception while drawing is caught and ignored, leaving bounds unchanged and
            // producing the document without this table.
            try
            {
                pdfGrid.Draw(page, new PointF(0, bounds.Bottom + 10));
                // bounds moves by the same 10-points-per-row estimate as in the settings table;
                // nothing is drawn after this point.
                bounds = new RectangleF(new PointF(bounds.Left, bounds.Bottom + (pdfGrid.Rows.Count * 10)), bounds.Size);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the rows for input number ExtInputNo, counted from 0. The first row is always the
        /// input label with its active state. Details follow for every input except inputs 1 to 3
        /// on the SC 88 and SC 98 clocks, which CombineExtInputsToOne reduced to that one line.
        /// </summary>
        private void AddExtInput(UserProject project, int ExtInputNo, OptionsLabels Labels, OptionsClass Options, PdfLightTable pdfGrid)
        {
            bool IsSC19 = false;

            // The clock name is matched the same way as in CreateOptionsFromProject, so both
            // places treat the same clocks specially.
            if (project.ClockSettings.ClockName.Contains("SC 88.") || project.ClockSettings.ClockName.Contains("SC 98."))
            {
                IsSC19 = true;
            }

            switch (ExtInputNo)
            {
                case 0:
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput1Label, Options.ExtInput1.ExtInputActiveState });
                    if (!IsSC19)
                    {
                        AddExtInputNoX(project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputFunction, Labels, Options.ExtInput1, pdfGrid);
                    }
                    break;
                case 1:
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput2Label, Options.ExtInput2.ExtInputActiveState });
                    if (!IsSC19)
                    {
                        AddExtInputNoX(project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputFunction, Labels, Options.ExtInput2, pdfGrid);
                    }
                    break;
                case 2:
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput3Label, Options.ExtInput3.ExtInputActiveState });
                    if (!IsSC19)
                    {
                        AddExtInputNoX(project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputFunction, Labels, Options.ExtInput3, pdfGrid);
                    }
                    break;
                // Input 4 always gets its details, which matches it staying fully visible for the
                // SC clocks.
                case 3:
                    {
                        pdfGrid.Rows.Add(new object[] { Labels.ExtInput4Label, Options.ExtInput4.ExtInputActiveState });
                        AddExtInputNoX(project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputFunction, Labels, Options.ExtInput4, pdfGrid);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the detail rows of one input: mode and function always, then rows chosen by the
        /// project input's function rather than by the visibility flags on Options.
        /// </summary>
        private static void AddExtInputNoX(Plugin.Clocks.ExternalInputClass.en_InputFunction ExtInputFunction, OptionsLabels Labels, ExtInputClass Options, PdfLightTable pdfGrid)
        {
            // Mode and function rows are added even for functions that add nothing further.
            pdfGrid.Rows.Add(new object[] { Labels.ExtInput_ModusLabel, Options.Modus});
            pdfGrid.Rows.Add(new object[] { Labels.ExtInput_FunctionLabel, Options.Function });

            // The function read from the project decides which extra rows appear; functions not
            // listed add nothing.
            switch (ExtInputFunction)
            {
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.OnTimer:
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput_TimerLabel, Options.Time });
                    break;

                // For stairway inputs the timer and stairway-function rows are always added; the
                // stairway-function value is whatever the input holds, since CreateExtInputView
                // fills it only for the SC clocks. The off-warning row depends on its visible
                // flag.
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.OnTrepHaus:
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput_TimerLabel, Options.Time });
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput_StairwayInputFunctionLabel, Options.StairwayInputFunction});
                    if (Options.IsOffwarningVisible)
                    {
                        pdfGrid.Rows.Add(new object[] { Labels.ExtInput_OffWarningLabel, Options.Offwarning });
                    }
                    break;

                // SP activation adds its number row, such as "SP2".
                case Plugin.Clocks.ExternalInputClass.en_InputFunction.ActivateSP:
                    pdfGrid.Rows.Add(new object[] { Labels.ExtInput_SPActivationNumberLabel, Options.SPActivationNumber });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds three rows per cycle: the cycle label with its on/off state, then the label plus
        /// the on text with the pulse time, then the label plus the off text with the pause time.
        /// </summary>
        private void AddCycle(string CycleNo, string ActiveState, string TiValue, string TpValue, PdfLightTable pdfGrid)
        {
            pdfGrid.Rows.Add(new object[]
            {
                $"{CycleNo}", ActiveState
            });

            // The pulse row pairs the on text with the pulse time, so a 5-minute pulse shows
            // "00:05:00".
            pdfGrid.Rows.Add(new object[]
            {
                $"{CycleNo} { AppResources.Localization.SchaltzeitFunktion_Ein}",
                TiValue
            });

            pdfGrid.Rows.Add(new object[]
            {
                $"{CycleNo} { AppResources.Localization.SchaltzeitFunktion_Aus}",
                TpValue
            });
        }
    }
}
