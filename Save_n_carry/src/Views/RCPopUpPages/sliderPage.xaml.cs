/*
 * Shows a popup with a slider for picking a time span, an astro offset or a plain number, and
 * reports the choice through the ValueChanged event. The constructor stores the settings and
 * starts an async init chain, SliderPopsInit then Init. That chain fills the bound labels, turns
 * the start text into a slider position, hooks the slider handler and finally pushes the page
 * itself onto the popup stack, so callers must not push it again. Every slider move goes through
 * CalcStepsAndSetSlider, which snaps to StepValue and rewrites the value label, and Save or Cancel
 * raise ValueChanged and pop the popup. ConvertStringToSliderValue and ConvertSliderValueToString
 * translate between text and slider positions, sharing the scaling offset computed at init.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

using Save_n_carry.Models;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RCHelper;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.RCPopUpPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderPage : PopupPage, IDisposable
    {
        #region string Property zur Bindung auf die XAML-Oberfläche

        //Sollte eine Propertyänderung stattfinden wird auch OnPropertyChanged ausgelöst
        //Damit wird wird es auch auf der Maske aktualisiert.

        private string _Titel;
        public string Titel
        {
            get
            {
                return _Titel;
            }
            set
            {
                _Titel = value;
                OnPropertyChanged();
            }
        }

        private string _SecondTitel;
        public string SecondTitel
        {
            get
            {
                return _SecondTitel;
            }
            set
            {
                _SecondTitel = value;
                OnPropertyChanged();
            }
        }

        private string _Cancel;
        public string Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
                OnPropertyChanged();
            }
        }

        private string _Save;
        public string Save
        {
            get
            {
                return _Save;
            }
            set
            {
                _Save = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults -90..90 stay in place only until SliderPopsInit overwrites them with the
        /// constructor's range.
        /// </summary>
        private double _SliderMinValue = -90;
        public double SliderMinValue
        {
            get
            {
                return _SliderMinValue;
            }
            set
            {
                _SliderMinValue = value;
                OnPropertyChanged();
            }
        }

        private double _SliderMaxValue = 90;
        public double SliderMaxValue
        {
            get
            {
                return _SliderMaxValue;
            }
            set
            {
                _SliderMaxValue = value;
                OnPropertyChanged();
            }
        }

        private string _SliderMinValueLabel;
        public string SliderMinValueLabel
        {
            get
            {
                return _SliderMinValueLabel;
            }
            set
            {
                _SliderMinValueLabel = value;
                OnPropertyChanged();
            }
        }

        private string _SliderMaxValueLabel;
        public string SliderMaxValueLabel
        {
            get
            {
                return _SliderMaxValueLabel;
            }
            set
            {
                _SliderMaxValueLabel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Init seeds the first slider position through this property; later moves write
        /// PopUpSlider.Value directly instead.
        /// </summary>
        private double _SliderValueBinding;
        public double SliderValueBinding
        {
            get
            {
                return _SliderValueBinding;
            }
            set
            {
                _SliderValueBinding = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Not set by the constructor; a caller that sets it right after construction is in time,
        /// because Init reads it only after the awaits in SliderPopsInit and Init.
        /// </summary>
        public bool isAstro { get; set; }

        /// <summary>
        /// Snap width for slider moves and the step buttons; SliderPopsInit replaces the default 5
        /// with the constructor's Step, and CalcStepsAndSetSlider divides by it, so it must not be
        /// zero.
        /// </summary>
        public double StepValue { get; set; } = 5;

        //    Die XAML-Designvariablen
        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

        //Variablen für Kommandos der Buttons
        public RelayCommand Command_CancelClicked { get; set; }

        public RelayCommand Command_SaveClicked { get; set; }

        public RelayCommand Command_PrevStepClicked { get; set; }

        public RelayCommand Command_NextStepClicked { get; set; }

        public object AstroOffsetValueLable_Clicked { get; private set; }

        //Variablen für Objekte auf dem Bildschirm wie z.B im Clicked Event auf die Werte zuzugreifen.
        private Models.RCHelper.RCListStruct currentItem;

        /// <summary>
        /// Chooses whether SetSliderValueFromItem reads the first entry (Up) or the second entry
        /// (Down) of an item.
        /// </summary>
        private Models.RCHelper.Defines.UpDown ID;

        /// <summary>
        /// Public default true, overwritten in SliderPopsInit by the constructor argument; true
        /// means values are minutes shown as hh:mm.
        /// </summary>
        public bool isTime = true;

        //Interne Variablen

        private int AnzeigeMinValue = 0;
        private int AnzeigeMaxValue = 0;
        /// <summary>
        /// Extra scale factor from CalcSliderLabelOffsetMulti, used to map slider positions onto
        /// displayed minutes and back; 0 when both scale ends are shifted equally.
        /// </summary>
        private double AnzeigeOffset = 0;

        private string einheit_Label = string.Empty;

        /// <summary>
        /// Unit text appended to labels and stripped again when parsing non-time values; like
        /// isAstro it has to be set before Init runs to show up in the first labels.
        /// </summary>
        public string Einheit_Label
        {
            get { return einheit_Label; }
            set { einheit_Label = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Start value as text, as handed to the constructor; Init converts it into the first
        /// slider position.
        /// </summary>
        private string SliderValue;

        /// <summary>
        /// Digits kept after snapping in CalcStepsAndSetSlider; 0 gives whole numbers.
        /// </summary>
        private int DecimalPlacesToRoundTo { get; set; } = 0;

        private bool disposedValue;

        #endregion string Property zur Bindung auf die XAML-Oberfläche

        #region Event to return the choosen time

        public delegate void ChangedEventHandler(object sender, EventArgs args);

        /// <summary>
        /// ReturnType tells the subscriber which argument holds the result: en_String fills sValue
        /// with dValue NaN, en_Double fills dValue with sValue null, and en_Canceled sends null and
        /// NaN.
        /// </summary>
        public delegate void SliderPageDelegate(SliderPageReturnValues ReturnType, string sValue, double dValue);

        public event SliderPageDelegate ValueChanged;

        #endregion Event to return the choosen time

        /// <summary>
        /// Pairs a label text with its slider position, as returned by both conversion methods.
        /// </summary>
        private struct SliderStruct
        {
            public string SliderLabel { get; set; }
            public double SliderValue { get; set; }
        }

        //Konstruktor für die Reconmaske
        public SliderPage(string Headline,
                           double SliderMinValue,
                            double SliderMaxValue,
                           int AnzeigeMinValue,
                           int AnzeigeMaxValue,
                           double Step,
                           string SliderValue,
                           double SliderWidthRequest,
                           Boolean isTime = true,
                           string SecondHeadline = "",
                           int RoundToDecimal = 0,
                           CancellationToken cancelToken = default(CancellationToken))
        {
            InitializeComponent();

            // Tapping the background leaves the popup open.
            CloseWhenBackgroundIsClicked = false;

            //die Variablen für die Buttonkommandos
            Command_SaveClicked = new RelayCommand(Save_Clicked);
            Command_CancelClicked = new RelayCommand(Cancel_Clicked);
            Command_PrevStepClicked = new RelayCommand(PrevStep_Clicked);
            Command_NextStepClicked = new RelayCommand(NextStep_Clicked);

            DecimalPlacesToRoundTo = RoundToDecimal;

            Animation = MyPopupAnimations.GetMyScaleAnimation();

            // Binding to the page itself happens after the commands exist, since those
            // auto-properties raise no change notification and a later assignment would not reach
            // the buttons.
            BindingContext = this;

            // SliderPopsInit is async void: the constructor returns at its first await, so the
            // caller gets a page that is neither filled nor shown yet and can still set isAstro
            // and Einheit_Label in that gap.
            SliderPopsInit(Headline,
                           SliderMinValue,
                           SliderMaxValue,
                           AnzeigeMinValue,
                           AnzeigeMaxValue,
                           Step,
                           SliderValue,
                           SliderWidthRequest,
                           isTime,
                           SecondHeadline: SecondHeadline);
        }

        private async void SliderPopsInit(string Headline,
                                           double SliderMinValue,
                                            double SliderMaxValue,
                                           int AnzeigeMinValue,
                                           int AnzeigeMaxValue,
                                           double Step,
                                           string SliderValue,
                                           double SliderWidthRequest,
                                           Boolean isTime,
                                           string SecondHeadline)
        {
            // The maximum is set before the minimum, so for a new range lying above the default
            // one the minimum never passes the old maximum.
            this.SliderMaxValue = SliderMaxValue;
            await Task.Delay(20);
            this.SliderMinValue = SliderMinValue;
            await Task.Delay(20);
            this.AnzeigeMinValue = AnzeigeMinValue;
            await Task.Delay(20);
            this.AnzeigeMaxValue = AnzeigeMaxValue;
            await Task.Delay(20);
            this.SliderValue = SliderValue;
            PopUpSlider.WidthRequest = SliderWidthRequest;
            this.isTime = isTime;

            // Needs both ranges stored above, so it runs only after those assignments; see
            // CalcSliderLabelOffsetMulti.
            AnzeigeOffset = CalcSliderLabelOffsetMulti();

            // Provisional label text; Init always replaces it.
            if (isTime)
            {
                AstroOffsetValueLabel.Text = "00:00";
            }
            else
            {
                AstroOffsetValueLabel.Text = SliderValue ?? "";
            }

            Titel = Headline;
            SecondTitel = SecondHeadline;

            StepValue = Step;

            // Init is async void as well, so this call returns at its first await.
            this.Init();
        }

        private async void Init()
        {
            Save = "Ok";
            Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;

            await Task.Delay(100);

            // Non-astro time ranges label their ends as mm:ss, reading the display limits as
            // seconds (90 gives 01:30); all other cases show the raw limits followed by the unit.
            if (!isAstro)
            {
                if (isTime)
                {
                    SliderMinValueLabel = TimeSpan.FromSeconds(AnzeigeMinValue).ToString(@"mm\:ss");
                    SliderMaxValueLabel = TimeSpan.FromSeconds(AnzeigeMaxValue).ToString(@"mm\:ss");

                    SliderValueBinding = ConvertStringToSliderValue(SliderValue).SliderValue;
                }
                else
                {
                    SliderMinValueLabel = $"{AnzeigeMinValue} {Einheit_Label}";
                    SliderMaxValueLabel = $"{AnzeigeMaxValue} {Einheit_Label}";
                }

                // The start text is shown as given, with the unit appended even when it is empty,
                // which leaves a trailing space.
                AstroOffsetValueLabel.Text = $"{SliderValue} {Einheit_Label}";
                SliderValueBinding = ConvertStringToSliderValue(SliderValue).SliderValue;
            }
            else
            {
                AstroOffsetValueLabel.Text = $"{SliderValue} {Einheit_Label}";
                SliderMinValueLabel = $"{AnzeigeMinValue} {Einheit_Label}";
                SliderMaxValueLabel = $"{AnzeigeMaxValue} {Einheit_Label}";
                SliderValueBinding = ConvertStringToSliderValue(SliderValue).SliderValue;
            }

            await Task.Delay(100);
            // Removing first keeps the handler attached only once; it is hooked after the first
            // position is set, so seeding the slider does not trigger snapping.
            PopUpSlider.ValueChanged -= Slider_ValueChanged;
            PopUpSlider.ValueChanged += Slider_ValueChanged;

            //Seite muss geöffnet werden.
            OpenPage();
        }

        /// <summary>
        /// Berechnet den Prozentualen Offset den die beiden Skalen Zueinander haben
        /// die Minuten stimmen nie mit dem Verhältnis der Sekunden Skala überein
        /// daher wenn die beiden Skalen unterschiedliche Minimum- und Maximumwerte bekommen
        /// ergeben die Minuten auf der Sekunden Skala an den Anfangs- und Endpunkten nicht den
        /// wert der Minuten Skala
        /// </summary>
        private double CalcSliderLabelOffsetMulti()
        {
            // Compares how far each end of the display scale lies from the slider scale; equal
            // shifts give 0. Example: slider 0..60 and display 0..120 give minOffset 0, maxOffset
            // 60 and offset 60 / 60 = 1.
            double offset = 0;
            var minOffset = (AnzeigeMinValue - SliderMinValue);
            var maxOffset = (AnzeigeMaxValue - SliderMaxValue);

            if (maxOffset != minOffset)
            {
                offset = (maxOffset - minOffset) / SliderMaxValue;
            }

            return offset;
        }

        private void SetSliderValueFromItem(RCListStruct SliderItem)
        {
            // Null items are ignored; for an ID other than Up or Down neither slider nor label
            // changes.
            if (SliderItem == null) return;

            SliderStruct s1 = new SliderStruct();

            switch (ID)
            {
                case Models.RCHelper.Defines.UpDown.Up:
                    // The entry text itself becomes the label, because ConvertStringToSliderValue
                    // keeps its input as SliderLabel unless the input is "--:--".
                    s1 = ConvertStringToSliderValue(SliderItem.SWT_FirstEntry);
                    this.SliderValueBinding = s1.SliderValue;
                    AstroOffsetValueLabel.Text = s1.SliderLabel;

                    break;

                case Models.RCHelper.Defines.UpDown.Down:
                    s1 = ConvertStringToSliderValue(SliderItem.SWT_SecondEntry);
                    this.SliderValueBinding = s1.SliderValue;
                    AstroOffsetValueLabel.Text = s1.SliderLabel;

                    break;
            }
        }

        private async void Cancel_Clicked()
        {
            // Cancel reports no value: sValue is null and dValue is NaN.
            ValueChanged?.Invoke(SliderPageReturnValues.en_Canceled, null, double.NaN);
            await ClosePage();
        }

        private async void Save_Clicked()
        {
            // Astro and time results are sent as the formatted label text the user sees; only
            // plain numbers are sent as the slider's double.
            if (isAstro)
            {
                ValueChanged?.Invoke(SliderPageReturnValues.en_String, AstroOffsetValueLabel.Text, double.NaN);
            }
            else
            {
                if (isTime)
                {
                    ValueChanged?.Invoke(SliderPageReturnValues.en_String, AstroOffsetValueLabel.Text, double.NaN);
                }
                else
                {
                    ValueChanged?.Invoke(SliderPageReturnValues.en_Double, null, PopUpSlider.Value);
                }
            }

            //Die Seite muss explizit mit dem Navigation Stack geschlossen werden
            await ClosePage();
        }

        private void NextStep_Clicked()
        {
            // The slider keeps the value within its range, and the ValueChanged this raises snaps
            // the result to the step grid.
            PopUpSlider.Value = PopUpSlider.Value + StepValue;
        }

        private void PrevStep_Clicked()
        {
            PopUpSlider.Value = PopUpSlider.Value - StepValue;
        }

        /// <summary>
        /// Event-handler wrappers so the step logic can also be wired to XAML events.
        /// </summary>
        private void PrevStepAndRepeeat(object sender, EventArgs e)
        {
            PrevStep_Clicked();
        }

        private void NextStepAndRepeeat(object sender, EventArgs e)
        {
            NextStep_Clicked();
        }

        //Diese Übergangsschicht ist insofern

        //erforderlich, damit der OnStart der Seite 'sauber' geladen werden kann.
        private async void OpenPage()
        {
            // Pushes this page onto the popup stack of the app's main page; called once, at the
            // end of Init.
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        /// <summary>
        /// Schließt die Popupseite
        /// </summary>
        private async Task<bool> ClosePage()
        {
            try
            {
                // Pops the topmost popup, which is this page only if nothing was pushed above it;
                // any exception is swallowed and true is returned regardless.
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch (Exception)
            {
                //NOP
            }

            return true;
        }

        /// <summary>
        /// Every slider move, by touch or by the step buttons, passes through here once Init has
        /// hooked the handler.
        /// </summary>
        private void Slider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            CalcStepsAndSetSlider(e.NewValue);
        }

        /// <summary>
        /// Setzt das Label von dem Slider entsprechend Zeit
        /// </summary>
        /// <param name="NewValue"></param>
        private void CalcStepsAndSetSlider(double NewValue)
        {
            // Snaps to the nearest multiple of StepValue, then trims to DecimalPlacesToRoundTo
            // digits; Math.Round sends halves to the even number, so with step 5, 12.6 gives 2.52,
            // then 3, then 15, but 12.5 gives 2.5, then 2, then 10.
            var StepAndRoundValue = Math.Round(Math.Round(NewValue / StepValue, 0) * StepValue, DecimalPlacesToRoundTo);

            if (isTime)
            {
                var ss = ConvertSliderValueToString(StepAndRoundValue);
                AstroOffsetValueLabel.Text = ss.SliderLabel ?? "";
                // Writing the snapped value back raises ValueChanged again, and that pass snaps to
                // the same value, so the loop settles.
                PopUpSlider.Value = StepAndRoundValue;
            }
            else
            {
                var s = string.Empty;

                if (isAstro)
                {
                    // Astro labels carry an explicit sign: with unit "min", 15 gives "+ 15 min"
                    // and 0 gives "± 0 min", while a negative number shows its own minus after the
                    // leading space.
                    if (StepAndRoundValue > 0)
                    {
                        s = "+";
                    }
                    else if (StepAndRoundValue == 0)
                    {
                        s = "±";
                    }

                    AstroOffsetValueLabel.Text = $"{s} {StepAndRoundValue} {Einheit_Label}";
                }
                else
                {
                    AstroOffsetValueLabel.Text = $"{StepAndRoundValue} {Einheit_Label}";
                }

                PopUpSlider.Value = StepAndRoundValue;
            }
        }

        /// <summary>
        /// konvertiert Minuten in das Format hh:mm
        /// </summary>
        /// <param name="SliderValue"></param>
        private SliderStruct ConvertSliderValueToString(double SliderValue)
        {
            SliderStruct unity = new SliderStruct();
            unity.SliderLabel = null;
            unity.SliderValue = 0;
            TimeSpan r;
            bool Negativ = false;
            bool Positiv = false;
            string rString;
            string sVorzeichen = "";
            string s = null;

            //Kontrolle der MinValue und Max Value eventuelle Korrektur
            if (SliderValue > SliderMaxValue)
            {
                // Out-of-range positions are clamped to the slider limits and cut to whole
                // numbers.
                SliderValue = (int)SliderMaxValue;
            }
            if (SliderValue < SliderMinValue)
            {
                SliderValue = (int)SliderMinValue;
            }

            //Vorzeichen mitziehen, weiterrechnen
            if (SliderValue > 0)
            {
                Positiv = true;
            }
            else if (SliderValue < 0)
            {
                Negativ = true;
                // The sign is remembered and the work continues on the magnitude, so negative
                // offsets format like positive ones.
                SliderValue *= -1;
            }

            //DoubleRoundet und dann in Integer wandeln
            //um auf dem Slider zu rechen ohne 'Rundungsfehler' dazwischen
            int iSliderPositionValue = (int)SliderValue;

            // Non-astro positions map onto the display scale as position + (display min − slider
            // min) + position × AnzeigeOffset; with slider 0..60 and display 10..70 the offset is
            // 0 and 30 becomes 40.
            if (!isAstro)
            {
                //Anpassung der Skalierung (entweder per Sekunden oder per Minuten
                iSliderPositionValue = (int)(SliderValue + ((AnzeigeMinValue - SliderMinValue) + (SliderValue * AnzeigeOffset)));
            }

            //Gewandeltes Format anzeigen
            r = new TimeSpan(0, iSliderPositionValue, 0);
            // The value counts minutes shown as hours:minutes, and hh holds only the hours within
            // a day, so 90 gives 01:30 and 1500 gives 01:00.
            rString = r.ToString(@"hh\:mm");

            //Gleichzeitig auch den String endsprechend verändern
            //wegen des Displays (hhh-&-mm) & für die Historie
            if (Negativ)
            {
                sVorzeichen = "-";
            }
            else if (Positiv)
            {
                sVorzeichen = "+";
            }
            else
            {
                sVorzeichen = "±";
            }

            // Only astro labels show the sign (+, - or ± for zero); non-astro labels carry none.
            if (isAstro)
            {
                s = sVorzeichen + rString;
            }
            else
            {
                s = (rString ?? "");
            }
            unity.SliderLabel = s;

            if (Negativ)
            {
                // The returned position gets its sign back, so an astro -90 yields label "-01:30"
                // and value -90.
                unity.SliderValue = (iSliderPositionValue * -1);
            }
            else
            {
                unity.SliderValue = iSliderPositionValue;
            }

            return unity;
        }

        /// <summary>
        /// Konvertiert HH:MM oder Minuten in den Sliderwert
        /// </summary>
        private SliderStruct ConvertStringToSliderValue(String TimeLabel)
        {
            SliderStruct unity = new SliderStruct();
            // The input text is kept as the label; only "--:--" replaces it with "00" and returns
            // position 0 at once.
            unity.SliderLabel = TimeLabel;
            unity.SliderValue = 0;
            double numVal = 0;
            bool negativ = false;
            String parsStr = null;

            if (isTime || isAstro)
            {
                if (TimeLabel.Equals("--:--"))
                {
                    //No Value
                    unity.SliderLabel = "00";
                    return unity;
                }

                //Argumentslabel enthält ein Minus? Wenn ja ist es negativ

                if (TimeLabel.Contains('-'))
                {
                    negativ = true;
                }

                // A minus anywhere marks the value negative, and when any sign is present the
                // first character is cut off, so a sign is expected at the front.
                if (TimeLabel.Contains('+') || TimeLabel.Contains('-') || TimeLabel.Contains("±"))
                {
                    //entferne das +-± vor der Zeit
                    parsStr = TimeLabel.Substring(1);
                }
                else
                {
                    parsStr = TimeLabel;
                }

                if (!isAstro)
                {
                    //Wird der Parameter mit Doppelpunkt übergeben ist es einfach
                    if (parsStr.Contains(":"))
                    {
                        TimeSpan myTS1;
                        // Colon text reads as hours:minutes, so "02:15" gives 135; if parsing
                        // fails the value stays 0.
                        if (TimeSpan.TryParse(parsStr, out myTS1))
                        {
                            numVal = myTS1.TotalMinutes;
                        }
                    }
                    else //wurde der Parameter als MINUTEN übergeben
                    {
                        TimeSpan myTSm = System.TimeSpan.FromMinutes(Convert.ToDouble(parsStr));
                        // Going through TimeSpan keeps only hours and minutes below a day, so
                        // "90.5" becomes 90. The next step subtracts (display min − slider min)
                        // and adds numVal × AnzeigeOffset; with offset 0, display minimum 10 and
                        // slider minimum 0, 30 becomes 20.
                        numVal = (myTSm.Hours * 60) + (myTSm.Minutes);
                        //Anpassung der Skalierung (entweder per Sekunden oder per Minuten
                        numVal = numVal - ((AnzeigeMinValue - SliderMinValue) - (numVal * AnzeigeOffset));
                    }
                }
                else //Astro muss immer in Minuten gerechnet werden
                {
                    //Wird der Parameter mit Doppelpunkt übergeben ist es einfach
                    if (parsStr.Contains(":"))
                    {
                        TimeSpan myTS1;
                        if (TimeSpan.TryParse(parsStr, out myTS1))
                        {
                            // Astro values with a colon are read in minutes, so "01:30" gives
                            // 90.
                            numVal = myTS1.TotalMinutes;
                        }
                    }
                    else //wurde der Parameter als MINUTEN übergeben
                    {
                        // Astro minutes may carry a " min" suffix; Int16.Parse then needs a whole
                        // number between -32768 and 32767 and throws otherwise, outside the try
                        // below.
                        parsStr = parsStr.Replace(" min", "");
                        numVal = Int16.Parse(parsStr);
                    }
                }
            }
            else
            {
                //Wenn es kein Zeitwert ist
                parsStr = string.IsNullOrEmpty(Einheit_Label) ? TimeLabel : TimeLabel.Replace(Einheit_Label, string.Empty);

                // The unit is removed wherever it appears and the rest is parsed as a double in
                // the current culture; a minus stays inside the number here, since negativ is only
                // set for time values.
                numVal = Convert.ToDouble(parsStr);
            }

            try
            {
                //Ist der Wert größer als die SliderSkala (z.B. bei 0-1 Minute ist ist 60 Sekunden eine Minute zu viel) muss der Wert korrigiert werden
                if (numVal > SliderMaxValue)
                {
                    // For time values the magnitude is clamped before the sign is restored:
                    // "-02:00" on a -90..90 range gives 120, clamped to 90, then -90.
                    numVal = SliderMaxValue;
                }
                //Und genau so der Minimale Slidervalue
                if (numVal < SliderMinValue)
                {
                    numVal = SliderMinValue;
                }

                //Vorzeichen wieder hinzufügen
                if (negativ)
                {
                    numVal = numVal * -1;
                }
            }
            catch
            {
                ExceptionMessages.ThrowExceptionMessage("Fehler", "Die Eingabe ist Fehlerhaft, bitte kontrollieren");
                numVal = -255;
            }

            unity.SliderValue = numVal;

            return unity;
        }

        protected virtual async void Dispose(bool disposing)
        {
            // Once a close has finished, the flag turns later calls into no-ops; the close pops
            // whatever popup is on top.
            if (!disposedValue)
            {
                await ClosePage();
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Dispose(bool) is async void, so this returns before the popup has closed.
            Dispose(disposing: true);
        }
    }
}
