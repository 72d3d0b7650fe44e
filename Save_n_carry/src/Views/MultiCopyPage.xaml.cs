/*
 * Builds a run of copies of one switching-time entry, each shifted by a fixed number of minutes
 * from the one before and optionally with its function inverted, then hands them to the caller on
 * save. The constructor keeps the source entry, shows it in SelectedItemToCopy, makes a working
 * copy in CopyOfSWT and pushes the page onto the navigation stack. Step presses go through
 * StepButtonPressed to AddNewSWT or RemoveLastSWT, which keep SWTCollection, CopiedSWTsToSave and
 * SelectedItemToCopy in step, with the newest copy at index 0. Saving raises SaveEvent with the
 * copy list and pops the page. Whenever the page disappears, CancelEvent is raised, and that
 * includes the pop after a save.
 */
using Save_n_carry.Models.Project;
using Save_n_carry.Models.Helper;
using Plugin.Clocks;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Raised from OnDisappearing with a null sender.
        /// </summary>
        public event EventHandler CancelEvent;
        /// <summary>
        /// Raised with the CopiedSWTsToSave list as sender rather than the page.
        /// </summary>
        public event EventHandler SaveEvent;

        #region Private variables and Properties

        private string _EntryValue;
        public string EntryValue
        {
            get { return _EntryValue; }
            set
            {
                _EntryValue = value;
                OnPropertyChanged(nameof(EntryValue));
            }
        }

        private bool _InvertFunction;
        public bool InvertFunction
        {
            get { return _InvertFunction; }
            set
            {
                _InvertFunction = value;
                OnPropertyChanged(nameof(InvertFunction));
            }
        }

        private bool _OffsetTimeValidBit;
        public bool OffsetTimeValidBit
        {
            get { return _OffsetTimeValidBit; }
            set
            {
                _OffsetTimeValidBit = value;
                OnPropertyChanged(nameof(OffsetTimeValidBit));
                if (value)
                {
                    // Reads the offset only at the moment the flag becomes true, so later edits to
                    // EntryValue have no effect until it is set true again. For example "01:30"
                    // gives 90 minutes. Text that does not parse, or a null EntryValue, throws
                    // from this setter, and a value past the Int16 range throws on conversion.
                    SWTOffsetTime = Convert.ToInt16(TimeSpan.Parse(EntryValue).TotalMinutes);
                }
            }
        }

        /// <summary>
        /// Display items for the generated copies, newest first, one for each entry in
        /// CopiedSWTsToSave.
        /// </summary>
        public ObservableCollectionFast<SWTForUIClass> SWTCollection
        {
            get;
            set;
        } = new ObservableCollectionFast<SWTForUIClass>();

        /// <summary>
        /// Holds one item, the entry the next copy is derived from. Callers insert at 0 and remove
        /// the last item to keep that count at one.
        /// </summary>
        public ObservableCollectionFast<SWTForUIClass> SelectedItemToCopy
        {
            get;
            set;
        } = new ObservableCollectionFast<SWTForUIClass>();

        private int _iNumberOfSWTs;
        public int iNumberOfSWTs
        {
            get { return _iNumberOfSWTs; }
            set
            {
                _iNumberOfSWTs = value;
                OnPropertyChanged(nameof(iNumberOfSWTs));
                // Mirrors the count as text for binding.
                NumberOfSWTs = $"{value}";
            }
        }

        private string _NumberOfSWTs;
        public string NumberOfSWTs
        {
            get { return _NumberOfSWTs; }
            set
            {
                _NumberOfSWTs = value;
                OnPropertyChanged(nameof(NumberOfSWTs));
            }
        }

        /// <summary>
        /// Model objects returned on save, in the same order as SWTCollection, so index 0 is always
        /// the latest copy.
        /// </summary>
        public List<SchaltzeitStructClass> CopiedSWTsToSave
        {
            get;
            set;
        } = new List<SchaltzeitStructClass>();

        private string _SWTStorage;
        public string SWTStorage
        {
            get { return _SWTStorage; }
            set
            {
                _SWTStorage = value;
                OnPropertyChanged(nameof(SWTStorage));
            }
        }

        /// <summary>
        /// Offset in minutes added to each successive copy's Schaltzeit.
        /// </summary>
        private int SWTOffsetTime
        {
            get;
            set;
        }

        public Color ButtonTextColor
        {
            get;
            set;
        } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

        SchaltzeitStructClass SWTToCopy
        {
            get;
            set;
        }

        /// <summary>
        /// The most recent copy. The next "Up" step is derived from it, and "Down" resets it.
        /// </summary>
        SchaltzeitStructClass CopyOfSWT
        {
            get;
            set;
        } = new SchaltzeitStructClass();

        private int CurrentSWTCount
        {
            get;
            set;
        }

        private int maxSWTs
        {
            get;
            set;
        }

        public System.Windows.Input.ICommand StepAndRepeatButtonPressed { get; set; }

        /// <summary>
        /// Stops repeated Save taps from raising SaveEvent again while the pop is awaited.
        /// </summary>
        public bool IsSaveInProgress
        {
            get;
            set;
        }

        #endregion

        #region Converted Strings
        string _ChoosenSWT_Label;
        public string ChoosenSWT_Label
        {
            get
            {
                return _ChoosenSWT_Label;
            }
            set
            {
                _ChoosenSWT_Label = value;
                OnPropertyChanged(nameof(ChoosenSWT_Label));
            }
        }

        string _Invert_Label;
        public string Invert_Label
        {
            get
            {
                return _Invert_Label;
            }
            set
            {
                _Invert_Label = value;
                OnPropertyChanged(nameof(Invert_Label));
            }
        }

        string _Offset_Label;
        public string Offset_Label
        {
            get
            {
                return _Offset_Label;
            }
            set
            {
                _Offset_Label = value;
                OnPropertyChanged(nameof(Offset_Label));
            }
        }

        string _Anzahl_Label;
        public string Anzahl_Label
        {
            get
            {
                return _Anzahl_Label;
            }
            set
            {
                _Anzahl_Label = value;
                OnPropertyChanged(nameof(Anzahl_Label));
            }
        }

        string _Speicherplatz_Label;
        public string Speicherplatz_Label
        {
            get
            {
                return _Speicherplatz_Label;
            }
            set
            {
                _Speicherplatz_Label = value;
                OnPropertyChanged(nameof(Speicherplatz_Label));
            }
        }

        #endregion
        public MultiCopyPage(SchaltzeitStructClass SWTToCopy, int CurrentSWTCount, int maxSWTs)
        {
            InitializeComponent();

            this.SWTToCopy = SWTToCopy;
            this.CurrentSWTCount = CurrentSWTCount;
            this.maxSWTs = maxSWTs;

           // Before any copies exist, the source itself is shown as the base for the next copy.
           SelectedItemToCopy.Add(SWTToUIConverter.ConvertSWTForUI(SWTToCopy, 0, false, false));
            // Works on a separate object so that shifting times never changes the caller's
            // SWTToCopy.
            CopyOfSWT = CopySWT(SWTToCopy);

            // With no copies yet this shows the current count against the maximum, for example
            // "5/20".
            UpdateUsedStorage();

            // Connections

            StepAndRepeatButtonPressed = new Command(StepButtonPressed);

            // Command for Save toolbaritem tapping
            var SaveItem = new ToolbarItem
            {
                Text = AppLanguages.AppResources.Localization.Save ?? "",
                Order = ToolbarItemOrder.Primary,
                IsDestructive = false,
                Command = new Command(SaveCopiedItems)
            };

            // Add to toolbar
            ToolbarItems.Add(SaveItem);

            // OpenPage is async void, so the constructor continues without waiting for the push to
            // finish.
            OpenPage();

            this.BindingContext = this;
        }

        /// <summary>
        /// Copies the listed properties into a new instance so that changing Schaltzeit or
        /// Schaltfunktion on the result leaves the original object untouched.
        /// </summary>
        private SchaltzeitStructClass CopySWT(SchaltzeitStructClass originalSWT)
        {
            return new SchaltzeitStructClass
            {
                Impuls = originalSWT.Impuls,
                Kanal = originalSWT.Kanal,
                Schaltfunktion = originalSWT.Schaltfunktion,
                Schalttyp = originalSWT.Schalttyp,
                Sonderfunktion = originalSWT.Sonderfunktion,
                Schaltzeit = originalSWT.Schaltzeit,
                StartDatum = originalSWT.StartDatum,
                StopDatum = originalSWT.StopDatum,
                StopZeit = originalSWT.StopZeit,
                Wochentage = originalSWT.Wochentage,
            };
        }

        private async void SaveCopiedItems(object obj)
        {
            if (IsSaveInProgress)
                return;

            IsSaveInProgress = true;

            // Listeners read the copies from the sender argument.
            SaveEvent?.Invoke(CopiedSWTsToSave, EventArgs.Empty);
            await Application.Current.MainPage.Navigation.PopAsync();

            IsSaveInProgress = false;
        }

        private void UpdateUsedStorage()
        {
            // Counts existing entries plus pending copies: 5 existing, 3 copies and a maximum of
            // 20 give "8/20".
            SWTStorage = $"{CurrentSWTCount + iNumberOfSWTs}/{maxSWTs}";
        }

        private async void OpenPage()
        {
            // Open page asynchronously
            await Application.Current.MainPage.Navigation.PushAsync(page: this, animated: true);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Also runs after SaveCopiedItems pops the page, so listeners see CancelEvent after
            // SaveEvent.
            CancelEvent?.Invoke(null, EventArgs.Empty);
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only sets the flag; nothing is released.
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
        #endregion

        private void ShowError(string ErrorMessage)
        {

        }

        /// <summary>
        /// When inversion is on, On and Off swap, and the two time-process variants swap with each
        /// other; any other value, or inversion off, returns the input unchanged. Each copy starts
        /// from the previous one, so the functions alternate: source On, copy 1 Off, copy 2 On.
        /// </summary>
        private SchaltfunktionClass.en_UsedSchaltfunktion ChangeFunction(SchaltfunktionClass.en_UsedSchaltfunktion currentFunction)
        {
            SchaltfunktionClass.en_UsedSchaltfunktion NewFunction = currentFunction;

            if (InvertFunction == true)
            {
                switch (currentFunction)
                {
                    case SchaltfunktionClass.en_UsedSchaltfunktion.On:
                        NewFunction = SchaltfunktionClass.en_UsedSchaltfunktion.Off;
                        break;

                    case SchaltfunktionClass.en_UsedSchaltfunktion.Off:
                        NewFunction = SchaltfunktionClass.en_UsedSchaltfunktion.On;
                        break;

                    case SchaltfunktionClass.en_UsedSchaltfunktion.TimeProcessTillEnd:
                        NewFunction = SchaltfunktionClass.en_UsedSchaltfunktion.TimeProcessOverNight;
                        break;

                    case SchaltfunktionClass.en_UsedSchaltfunktion.TimeProcessOverNight:
                        NewFunction = SchaltfunktionClass.en_UsedSchaltfunktion.TimeProcessTillEnd;
                        break;

                    default:
                        // Nothing to do
                        break;
                }
            }

            return NewFunction;
        }

        private void AddNewSWT()
        {
            if (OffsetTimeValidBit == false)
                return;

            // Refuses to go past the device limit: with 5 existing and a maximum of 20, at most 15
            // copies can be added.
            if (CurrentSWTCount + iNumberOfSWTs < maxSWTs)
            {
                // Each step needs a new object; reusing one instance would make every entry in
                // CopiedSWTsToSave the same object, all showing the last time.
                CopyOfSWT = CopySWT(CopyOfSWT);
                iNumberOfSWTs++;
                // Wraps around midnight in a 1440-minute day: 1380 (23:00) plus 90 gives 1470 %
                // 1440 = 30 (00:30).
                int NewTime = (CopyOfSWT.Schaltzeit + SWTOffsetTime) % 1440;
                CopyOfSWT.Schaltzeit = NewTime;
                CopyOfSWT.Schaltfunktion = ChangeFunction(CopyOfSWT.Schaltfunktion);

                // Inserting at index 0 puts the newest copy first, which RemoveLastSWT relies on
                // when it removes at 0.
                SWTCollection.Insert(0, SWTToUIConverter.ConvertSWTForUI(CopyOfSWT, 0, false, false));
                CopiedSWTsToSave.Insert(0, CopyOfSWT);

                // Replaces the shown base item with the new copy while keeping the collection at
                // one item.
                SelectedItemToCopy.Insert(0, SWTToUIConverter.ConvertSWTForUI(CopyOfSWT, 0, false, false));
                SelectedItemToCopy.Remove(SelectedItemToCopy.Last());

                UpdateUsedStorage();
            }
        }

        private void RemoveLastSWT()
        {
            if (OffsetTimeValidBit == false)
                return;

            // Copies exist only after successful "Up" steps, so a count of zero means there is
            // nothing to undo.
            if (iNumberOfSWTs > 0)
            {
                iNumberOfSWTs--;
                SWTCollection.RemoveAt(0);
                CopiedSWTsToSave.RemoveAt(0);
                // Moves the base back to the new newest copy, or to the source when none remain,
                // so the next "Up" continues from the right time and function. It copies again so
                // that later steps cannot change a stored entry.
                if (CopiedSWTsToSave.Count > 0)
                {
                    CopyOfSWT = CopySWT(CopiedSWTsToSave.First());
                }
                else
                {
                    CopyOfSWT = CopySWT(SWTToCopy);
                }
                SelectedItemToCopy.Insert(0, SWTToUIConverter.ConvertSWTForUI(CopyOfSWT, 0, false, false));
                SelectedItemToCopy.Remove(SelectedItemToCopy.Last());

                UpdateUsedStorage();
            }
        }

        private void StepButtonPressed(object obj)
        {
            // A command with no parameter is ignored.
            if (obj == null)
                return;

            // The parameter must be a string; any other type throws on this cast.
            string Direction = (string)obj;
            switch (Direction)
            {
                // "Up" adds one copy and "Down" removes the newest; other strings are ignored.
                case "Up":
                    AddNewSWT();
                    break;

                case "Down":
                    RemoveLastSWT();
                    break;

                default:
                    // Nothing to do, this should never happen anyway
                    break;
            }
        }

        /// <summary>
        /// Sends "Down" along the same path the command uses.
        /// </summary>
        private void NegativeStepAndRepeatButton_StepAndRepeat(object sender, EventArgs e)
        {
            StepButtonPressed("Down");
        }

        /// <summary>
        /// Sends "Up" along the same path the command uses.
        /// </summary>
        private void PositiveStepAndRepeatButton_StepAndRepeat(object sender, EventArgs e)
        {
            StepButtonPressed("Up");
        }
    }
}
