/*
 * Collects timestamped debug messages for an on-screen log and controls that log from the
 * debug.cfg file. ActivateDebugOutput reads the file to decide whether logging is on, which
 * verbose level applies and whether the window is shown, then starts a periodic timer. Until then,
 * AddTextToDebugOutput returns without storing anything. Each call builds an item, keeps it as the
 * last added item and, if its level passes, appends it to whichever of two buffers is active. On
 * every tick, UpdateUI swaps the buffers and moves the filled one into DebugOutputList, whose
 * changes raise NewDebugItemAddedEvent.
 */
using Plugin.FileSystem;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Views.MasterDetailPages;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Save_n_carry.Models.BluetoothLE
{
    public static class DebugHelper
    {
        /// <summary>
        /// Raised from the list's CollectionChanged handler, with the newest created item as
        /// sender, unless a filter is active.
        /// </summary>
        public static event EventHandler NewDebugItemAddedEvent;
        public static event EventHandler FilterEventChanged;

        /// <summary>
        /// Selects which of the two buffers receives new items; toggled on every UI update
        /// </summary>
        private static bool FirstListOfDebugItemsActive { get; set; } = true;

        /// <summary>
        /// Set by the debug view while its list is refreshing
        /// </summary>
        private static bool IsListRefreshing { get; set; } = false;

        /// <summary>
        /// Replaced with a new instance each time ActivateDebugOutput finds logging on.
        /// </summary>
        public static BLE_UART_Checker BLE_CMDs { get; private set; } = new BLE_UART_Checker();
        private static bool IsFilterActive { get; set; } = false;

        private static bool _IsDubWindowAvailable = false;
        /// <summary>
        /// True only after ActivateDebugOutput has read a usable config; while false, every message
        /// is dropped. The setter also copies the value to the master page's DebugVisible, so that
        /// page must exist before activation.
        /// </summary>
        public static bool IsDebugWindowAvailable
        {
            get
            {
                return _IsDubWindowAvailable;
            }
            private set
            {
                _IsDubWindowAvailable = value;
                MDPage.staticMasterPage.DebugVisible = value;
            }
        }

        /// <summary>
        /// A message passes when its level is at or below this one, so en_None lets only level-0
        /// messages through. The value is set from debug.cfg or by ChangeVerboseLevel.
        /// </summary>
        private static VerboseLevels UsedVerboseLevel { get; set; } = VerboseLevels.en_None;
        public enum VerboseLevels
        {
            en_None = 0,
            en_BLE_And_Debug = 1,
            en_BLE_Debug_Timers = 2,

        }

        private static List<DebugOutputItem> ListOfDebugItemsToAdd { get; set; } = new List<DebugOutputItem>();
        private static List<DebugOutputItem> SecondListOfDebugItemsToAdd { get; set; } = new List<DebugOutputItem>();
        /// <summary>
        /// Hand-off slot between AddTextToDebugOutput and AddItem, and the item that
        /// NewDebugItemAddedEvent reports; it holds the newest item even when the level check
        /// dropped it.
        /// </summary>
        private static DebugOutputItem LastAddedITem { get; set; } = default;

        private static CancelableTimer UI_UpdateTimer { get; set; } = new CancelableTimer();
        /// <summary>
        /// Starting interval of the UI timer; successful ticks shorten it and failures lengthen it.
        /// </summary>
        private static TimeSpan UI_UpdateTimeSpan { get; set; } = TimeSpan.FromSeconds(2);
        private static TimeSpan DecreseTimeSpan { get; } = TimeSpan.FromMilliseconds(300);
        private static TimeSpan IncreseTimeSpan { get; } = TimeSpan.FromMilliseconds(600);
        private static void SaveLogFilePressed(object obj)
        {
            SaveLogFile();
        }

        /// <summary>
        /// Raises FilterEventChanged, with the DebugFilter as sender, only when the user confirmed
        /// a choice in the popup; cancelling does nothing.
        /// </summary>
        private async static void FilterErrorPressed(object obj)
        {
            var dbgFilter = await SetFilterOutput();
            if (dbgFilter.FilterActive)
                FilterEventChanged?.Invoke(dbgFilter, EventArgs.Empty);
        }

        public static ICommand ClearButtonCMD { get; set; } = new Command<object>(ClearButtonPressed);
        private static void ClearButtonPressed(object obj)
        {
            ClearOuptut();
        }

        public static ICommand FilterButtonCMD { get; set; } = new Command<object>(FilterErrorPressed);
        public static ICommand SaveLogButtonCMD { get; set; } = new Command<object>(SaveLogFilePressed);
        public static ICommand VerboseLevelCMD { get; set; } = new Command(ChangeVerboseLevel);


        /// <summary>
        /// The timestamp is the local time of this call, not of the tick that shows the item; the
        /// color stays the item's default green.
        /// </summary>
        public static void AddTextToDebugOutput(string Text, VerboseLevels VerboseLvl)
        {
            if (!IsDebugWindowAvailable)
                return;
            LastAddedITem = new DebugOutputItem()
            {
                OutputDetail = DateTime.Now.ToLongTimeString(),
                OutputText = Text,
            };
            AddItem(VerboseLvl);
        }


        public static void AddTextToDebugOutput(string Text, Color TextColor, VerboseLevels VerboseLvl)
        {
            if (!IsDebugWindowAvailable)
                return;
            LastAddedITem = new DebugOutputItem()
            {
                OutputDetail = DateTime.Now.ToLongTimeString(),
                OutputText = Text,
                TextColor = TextColor
            };
            AddItem(VerboseLvl);
        }

        /// <summary>
        /// Reads the item from LastAddedITem, so it must run right after that slot is set. Example:
        /// with UsedVerboseLevel at en_BLE_And_Debug (1), a level-2 timer message is dropped
        /// because 1 &lt; 2, while level 0 and 1 messages are buffered.
        /// </summary>
        private static void AddItem(VerboseLevels VerboseLvl)
        {
            try
            {
                if (UsedVerboseLevel < VerboseLvl)
                    return;
                else
                {
                    if (FirstListOfDebugItemsActive)
                        ListOfDebugItemsToAdd.Add(LastAddedITem);
                    else
                        SecondListOfDebugItemsToAdd.Add(LastAddedITem);
                }
            }
            catch (Exception )
            {
                // This only raises the stored interval; the timer takes it up when UpdateUI next
                // assigns the span. Example: 0.2 s becomes 2.2 s here, and the next tick applies
                // 1.9 s.
                UI_UpdateTimeSpan += TimeSpan.FromSeconds(2);

            }
        }



        private static ObservableCollectionFast<DebugOutputItem> _DebugOutputList = new ObservableCollectionFast<DebugOutputItem>();
        public static ObservableCollectionFast<DebugOutputItem> DebugOutputList
        {
            get { return _DebugOutputList; }
            set { _DebugOutputList = value; }
        }

        /// <summary>
        ///  Is called when the DebugOutputList has changed; publishes the
        ///  last added item via NewDebugItemAddedEvent
        /// </summary>
        private static void CollectionHasbeenChangedEvent(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on every change, including Clear and each AddRange batch, and reports the
            // newest created item rather than the items just added.
            if (IsFilterActive)
                return;
            if (LastAddedITem != null)
                NewDebugItemAddedEvent?.Invoke(LastAddedITem, EventArgs.Empty);
        }

        private static GridLength _GridHeight = default;
        public static GridLength GridHeight
        {
            get { return _GridHeight; }
            set { _GridHeight = value; }
        }

        private static bool _DebugOutputVisible = default;
        public static bool DebugOutputVisible
        {
            get { return _DebugOutputVisible; }
            set
            {
                // Visibility also drives the window row height: 200 absolute units when shown, 0
                // when hidden.
                _DebugOutputVisible = value;
                //Hieght of the Debug Window
                if (value)
                    GridHeight = new GridLength(200, GridUnitType.Absolute);
                else
                    GridHeight = new GridLength(0, GridUnitType.Absolute);
            }
        }

        /// <summary>
        /// Overwrites debug.cfg with one line such as "verbose=1;" and a newline. Only the next
        /// CheckIfDebugOutputAvailable call reads it, so the running verbose level stays as it is.
        /// </summary>
        private static void ChangeVerboseInCFG(string VerboseLvl = "0")
        {
            String _FilePath = Models.Helper.StaticPaths.InternalDebug_Path;
            string _FileName = "debug.cfg";
            using (StreamWriter writer = new StreamWriter(System.IO.Path.Combine(_FilePath, _FileName)))
            {
                String tmp = "verbose=" + VerboseLvl + ";";
                writer.WriteLine(tmp);
            }
        }


        public static void CreateDebugOutput()
        {
            // Seeds the config with "verbose=0;", which the reader turns into "0" and treats as
            // logging on at level 1 with the window hidden.
            var tmp = CrossFileSystem.Current.WriteInternalFile(Models.Helper.StaticPaths.InternalDebug_Path, "debug.cfg", "verbose=0;", overwrite: false, append: true);
        }


        /// <summary>
        /// Returns (logging on, show window). Both stay false when the path is null, the folder or
        /// file is missing, or any step throws, since every exception is swallowed.
        /// </summary>
        public static (bool, bool) CheckIfDebugOutputAvailable()
        {
            bool _RetVal = false;
            bool tmpDebugUIIsShown = false;
            try
            {
                string path = Models.Helper.StaticPaths.InternalDebug_Path;
                if (path == null)
                    return (false, false);
                // Throws if the folder is absent, which lands in the catch and yields (false,
                // false).
                Directory.GetFiles(path);

                string _WantedFile = "debug.cfg";
                string ValueInCFG = File.ReadAllText(Path.Combine(path, _WantedFile));
                if (ValueInCFG != string.Empty)
                {
                    string[] msg = ValueInCFG.Split('=');
                    if (msg[0].Equals("verbose"))
                    {
                        // Removes the character after the digit, then any newlines. Example:
                        // "verbose=2;\n" splits into "verbose" and "2;\n", Remove(1,1) gives
                        // "2\n", and Replace leaves "2". Any other leftover text matches no branch
                        // and leaves (false, false).
                        string tmp2 = msg[1].Remove(1, 1).Replace("\n", "");
                        if (tmp2.Equals("1"))
                        {
                            UsedVerboseLevel = (VerboseLevels)Convert.ToInt32(tmp2);
                            _RetVal = true;
                            tmpDebugUIIsShown = true;
                        }
                        else if (tmp2.Equals("2"))
                        {
                            UsedVerboseLevel = (VerboseLevels)Convert.ToInt32(tmp2);
                            _RetVal = true;
                            tmpDebugUIIsShown = true;
                        }
                        else if (tmp2.Equals("0"))
                        {
                            // "0" still turns logging on at level 1 but returns the UI flag as
                            // false, so messages are kept while the window stays hidden.
                            UsedVerboseLevel = (VerboseLevels)Convert.ToInt32("1");
                            _RetVal = true;
                            tmpDebugUIIsShown = false;
                        }

                    }
                }


            }
            catch (Exception)
            {
                //do nth we dont want to crash the app
            }
            return (_RetVal, tmpDebugUIIsShown);
        }
        /// <summary>
        /// On success it wires the list and view handlers, sizes the window and starts the UpdateUI
        /// timer; otherwise it collapses the window and stops the timer.
        /// </summary>
        public static void ActivateDebugOutput()
        {
            var tmp = CheckIfDebugOutputAvailable();

            IsDebugWindowAvailable = tmp.Item1;

            // With logging on, the timer drains the buffered items even while the window is
            // hidden; tmp.Item2 true means that we want to show UI.
            if (IsDebugWindowAvailable)
            {

                BLE_CMDs = new BLE_UART_Checker();
                // Removing before adding keeps a single handler per event when this method runs
                // more than once.
                DebugOutputList.CollectionChanged -= CollectionHasbeenChangedEvent;
                DebugOutputList.CollectionChanged += CollectionHasbeenChangedEvent;

                DebugView.ListIsRefreshingEvent -= ListIsRefreshingEvent;
                DebugView.ListIsRefreshingEvent += ListIsRefreshingEvent;
                //Hieght of the Debug Window
                GridHeight = new GridLength(200, GridUnitType.Absolute);
                DebugOutputVisible = tmp.Item2;
                // Static state persists, so the timer starts from the current interval, which
                // earlier ticks may already have shortened.
                UI_UpdateTimer.timespan = UI_UpdateTimeSpan;
                UI_UpdateTimer.TimerElapsedEvent += UpdateUI;


                UI_UpdateTimer.Start(true);
            }
            else
            {
                GridHeight = new GridLength(0, GridUnitType.Absolute);
                DebugOutputVisible = false;
                UI_UpdateTimer.TimerElapsedEvent -= UpdateUI;
                UI_UpdateTimer.Stop();
            }
        }

        /// <summary>
        /// Acts only when logging is on and the visibility really changes. The choice is saved as
        /// verbose 1 (shown) or 0 (hidden) for the next start, and both values keep logging
        /// enabled.
        /// </summary>
        public static void ToggleDebugWindow(bool IsVisible)
        {
            if (IsDebugWindowAvailable && DebugOutputVisible != IsVisible)
            {
                DebugOutputVisible = IsVisible;
                if (DebugOutputVisible)
                    ChangeVerboseInCFG("1");
                else
                    ChangeVerboseInCFG("0");
            }
        }

        private static void ListIsRefreshingEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            // The view passes its refreshing state as a boxed bool in sender; a sender of any
            // other type throws here.
            IsListRefreshing = (bool)sender;
        }

        public static void ClearOuptut()
        {
            // Clears only the shown list; items still waiting in the buffers appear on the next
            // tick.
            DebugOutputList.Clear();
        }

        /// <summary>
        /// Writes the shown list, not the buffered items, to a new file named from the current date
        /// and time. Any failure is swallowed without notice.
        /// </summary>
        private static void SaveLogFile()
        {
            try
            {
                var folderPath = Models.Helper.StaticPaths.InternalDebug_Path;

                var Datum = DateTime.Now.ToShortDateString();
                var Uhrzeit = DateTime.Now.ToLongTimeString();
                var filename = Datum + "_" + Uhrzeit + "_Log.txt";
                string filePath = System.IO.Path.Combine(folderPath, filename);

                var tmp = DebugOutputList.ToList();
                List<string> str = new List<string>();
                foreach (var item in tmp)
                {
                    // Each item becomes "<time>: <text>" with an embedded newline, then a dashed
                    // separator line. WriteAllLines adds its own line end after each string, so a
                    // blank line follows every entry.
                    str.Add(item.OutputDetail + ": " + item.OutputText + "\n");
                    str.Add("------------------------------");
                }

                File.WriteAllLines(filePath, str.ToArray());

            }
            catch (Exception )
            {
            }

        }


        /// <summary>
        /// Shows a two-entry popup and turns the result into a DebugFilter. On anything but Save,
        /// it returns a new filter with none of its fields set here.
        /// </summary>
        private static async Task<DebugFilter> SetFilterOutput()
        {
            DebugFilter _RetVal = new DebugFilter();
            var Entrys = new List<CustomDisplayActionList>();
            // Entries carry plain ints: "None" holds en_BLE_And_Debug (1) and "ErrorCodes" holds
            // en_ErroCodes (2).
            Entrys.Add(new CustomDisplayActionList()
            {
                DisplayText = "None",
                IntEnum = ((int)DebugFilterEnum.en_BLE_And_Debug)//object are not supproted as variable length enum type
            });

            Entrys.Add(new CustomDisplayActionList()
            {
                DisplayText = "ErrorCodes",
                IntEnum = ((int)DebugFilterEnum.en_ErroCodes)
            });
            var tmp = await DisplayActionModel.DisplayActionModel.CreateSaveAsPopUp("Filter", Entrys, "");
            if (tmp.en_PopUpResult != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                return _RetVal;
            //fromuser 
            if (tmp.ItemText != string.Empty && tmp.ObjectOfItem == null)
            {
                // Typed text with no picked entry becomes a user text filter.
                _RetVal.EnumFilter = DebugFilterEnum.en_UserFilter;
                _RetVal.FilterText = tmp.ItemText;
                _RetVal.FilterActive = true;

            }
            else
            {
                _RetVal.EnumFilter = (DebugFilterEnum)tmp.ObjectOfItem;
                _RetVal.FilterActive = true;
            }
            return _RetVal;
        }

        /// <summary>
        /// Cycles through all verboselevels
        /// </summary>
        public static void ChangeVerboseLevel()
        {
            // Enum values come in order [0, 1, 2], and from the last value the index wraps to 1.
            // So cycling goes 0 → 1, 1 → 2, 2 → 1, and en_None is reached only from the config.
            // The new level is not saved to debug.cfg.
            var tmp = ((VerboseLevels[])Enum.GetValues(typeof(VerboseLevels))).ToList();
            int index = tmp.FindIndex(x => x.Equals(UsedVerboseLevel));
            if (index == tmp.Count - 1)
                UsedVerboseLevel = tmp.ElementAt(1);
            else
                UsedVerboseLevel = tmp.ElementAt(++index);
        }


        /// <summary>
        /// Flipping the flag first sends new items to the other buffer. The buffer that was active
        /// is then copied into DebugOutputList in one AddRange and cleared.
        /// </summary>
        private static void UpdateUI(object sender, EventArgs e)
        {
            FirstListOfDebugItemsActive = !FirstListOfDebugItemsActive;

            try
            {
                if (!FirstListOfDebugItemsActive)
                {
                    if (ListOfDebugItemsToAdd.Count != 0)
                    {
                        DebugOutputList.AddRange(ListOfDebugItemsToAdd);
                        ListOfDebugItemsToAdd.Clear();
                    }
                }
                else
                {
                    if (SecondListOfDebugItemsToAdd.Count != 0)
                    { 
                        DebugOutputList.AddRange(SecondListOfDebugItemsToAdd);
                        SecondListOfDebugItemsToAdd.Clear();
                    }
                }

                // Each successful tick takes 0.3 s off while the interval exceeds 0.3 s: 2.0, 1.7,
                // 1.4, 1.1, 0.8, 0.5, then 0.2 s, where it stays.
                if (UI_UpdateTimeSpan > DecreseTimeSpan)
                {
                    UI_UpdateTimeSpan -= DecreseTimeSpan;
                    UI_UpdateTimer.timespan = UI_UpdateTimeSpan;
                }
            }
            catch (Exception)
            {
                // A failed tick adds 0.6 s and applies it to the timer at once.
                UI_UpdateTimeSpan += IncreseTimeSpan;
                UI_UpdateTimer.timespan = UI_UpdateTimeSpan;
            }

        }


        /// <summary>
        /// Kinds carried by DebugFilter: en_UserFilter marks a typed text filter, and 1 and 2 match
        /// the popup entries.
        /// </summary>
        public enum DebugFilterEnum
        {
            en_UserFilter = 0,
            en_BLE_And_Debug = 1,
            en_ErroCodes = 2,
            en_NoFilter = 0xFF,
        }

    }
}
