using Plugin.Clocks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Plugin.Clocks.ClockFunctions;
using static Plugin.Clocks.SchalttypClass;
using static Plugin.Clocks.SchaltfunktionClass;

namespace Save_n_carry.Models.Project
{
    /// <summary>
    /// Switchtime list class leitund from List
    /// </summary>
    public class SWTListClass : List<SchaltzeitStructClass>
    {
        /// <summary>
        /// Notify the PageModel that the List has changed
        /// </summary>
        public event EventHandler Changed;

        #region Notify the PageModel that the List has changed

        /// <summary>
        /// List changed trigger
        /// </summary>
        protected virtual void OnChanged(EventArgs e) => Changed?.Invoke(this, e);

        /// <summary>
        /// Add SWT to list
        /// </summary>
        public void Add(SchaltzeitStructClass value, bool UpdateAfterAction = false)
        {
            //Check if the added Swt is segmented
            if (value.SWT_Link != 0)
            {
                //Already combine the segmented 
                CombineTwoSegmentedSWT(value);
            }

            // The merge above changes the partner entry already in the list before the new entry
            // is appended. Changed is raised only when UpdateAfterAction is set.
            base.Add(value);
            if (UpdateAfterAction)
                OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Combine segmented switchingtime
        /// </summary>
        private void CombineTwoSegmentedSWT(SchaltzeitStructClass currentSWT)
        {
            //Check if it is the second part of a segmented swt
            if (currentSWT.SWT_Link == 2)
            {
                //Check if the second part of the segmented swt does not contain a date
                if (currentSWT.StartDatum == default(DateTime))
                {
                    //Search for the matching ist part of the segmented switchingtime
                    SchaltzeitStructClass schaltZeit = Find(x => x.SWT_Link == 1 && x.CenturyID == currentSWT.CenturyID);
                    // Only a second part without its own start date is merged. It is matched to
                    // the first part with SWT_Link 1 and the same CenturyID, and only the first
                    // such part found in the list is used.
                    if (schaltZeit != null)
                    {
                        // The merged pair spans from the first part's start date to the second
                        // part's stop date. Both entries carry that same span afterwards.
                        schaltZeit.StopDatum = currentSWT.StopDatum;
                        //Take the start date of the first part
                        currentSWT.StartDatum = schaltZeit.StartDatum;
                        // Both parts end at the second part's switching time, so the pair reads as
                        // one interval. The first part keeps its own Schaltzeit.
                        currentSWT.StopZeit = currentSWT.Schaltzeit;
                        schaltZeit.StopZeit = currentSWT.Schaltzeit;
                        // The return skips the link-1 block below. That block could not match here
                        // anyway, because SWT_Link is 2.
                        return;
                    }
                }
            }

            //Check if the current SWT is the first switchingtime part part of a segmentet switchtime
            if (currentSWT.SWT_Link == 1)
            {
                //Check if the first swt does not contain a StopDate
                if (currentSWT.StopDatum == default(DateTime))
                {
                    //Search for the second part of the segmeted switchingtime
                    SchaltzeitStructClass schaltZeit = Find(x => x.SWT_Link == 2 && x.CenturyID == currentSWT.CenturyID);
                    // This is the mirror case, where the first part arrives after its second part
                    // is already in the list. The match is again the first entry found with the
                    // same CenturyID.
                    if (schaltZeit != null)
                    {
                        //Take the startDate
                        schaltZeit.StartDatum = currentSWT.StartDatum;
                        //Take the stop date of the second part
                        currentSWT.StopDatum = schaltZeit.StopDatum;
                        // This must run before the next line. StopZeit has to take the second
                        // part's original switching time before that value is overwritten with the
                        // first part's time.
                        currentSWT.StopZeit = schaltZeit.Schaltzeit;
                        // After this line both parts hold the same Schaltzeit, the start time of
                        // the joined interval, and the same StopZeit.
                        schaltZeit.Schaltzeit = currentSWT.Schaltzeit;
                    }
                }
            }
        }

        /// <summary>
        /// Edit SWT at a certain position
        /// </summary>
        public void EditAtPosition(int Position, SchaltzeitStructClass value, bool UpdateAfterAction = false)
        {
            // Inserting first shifts the entry being replaced from Position to Position + 1. That
            // is why the delete targets Position + 1. Position must be within 0..Count, or Insert
            // throws.
            Insert(Position, value);
            if (UpdateAfterAction)
            {
                // This path raises Changed through DeleteAtPosition. The path below removes
                // silently.
                DeleteAtPosition(Position + 1);
            }
            else
            {
                // If the replaced entry has a CenturyID other than -1, every entry with that
                // CenturyID is removed, not only the entry at Position + 1.
                DeleteAtPositionFromEdit(Position + 1);
            }
            // When the new value shares the replaced entry's CenturyID, the removal above took it
            // out as well, so it is put back.
            if (!Contains(value))
            {
                Insert(Math.Min(Position, base.Count), value);
                if (UpdateAfterAction)
                    OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Delete SWT at a certain position from the Edit activity
        /// </summary>
        /// <param name="Position">Position to delete</param>
        public void DeleteAtPositionFromEdit(int Position)
        {
            //Check if the switchingtime is segmented
            if (this.ElementAt(Position).CenturyID != -1)
            {
                //Also remove second segmented switchtime
                SchaltzeitStructClass item = this.ElementAt(Position);
                // For a segmented entry the position itself is not used. Removal is by CenturyID,
                // so both linked parts go together.
                SearchAndDeleteItemsWithSameCenturyID(item);
            }
            else
            {
                //Remove the switchingtime
                RemoveAt(Position);
            }
        }

        /// <summary>
        /// Delete at a certain Position
        /// </summary>
        /// <param name="Position"></param>
        public void DeleteAtPosition(int Position)
        {
            //Check if the switchtingtime is segmented
            if (this.ElementAt(Position).CenturyID != -1)
            {
                //Also remove second segmented switchingtime
                SchaltzeitStructClass item = this.ElementAt(Position);
                // ElementAt throws for a position outside the list. The check above relies on
                // CenturyID -1 marking an entry that belongs to no group.
                SearchAndDeleteItemsWithSameCenturyID(item);
            }
            else
            {
                //Remove the switchingtime
                RemoveAt(Position);
            }
            //Update the List
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Solve the century problem, remove all switchingtimes with a CenturyID, except serial repeats
        /// </summary>
        public void CenturyRemover()
        {
            try
            {
                // FindAll returns a separate list, so removing from this list inside ForEach does
                // not disturb the enumeration. Serial-repeat entries keep their CenturyID and
                // stay. Any exception is swallowed, which can leave the removal partly done, and
                // Changed is not raised.
                FindAll(ID => ID.CenturyID != -1 && ID.Sonderfunktion != en_Available_Sonderfunktionen.SeriellRepeat).ForEach(x => Remove(x));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Search for segmented switchingtimes and delete them at the same time
        /// </summary>
        private void SearchAndDeleteItemsWithSameCenturyID(SchaltzeitStructClass Item)
        {
            // FindAll never returns null, and the result includes Item itself. The null check
            // below therefore always passes.
            List<SchaltzeitStructClass> Items = FindAll(ID => ID.CenturyID == Item.CenturyID); //Search for items with the same CenturyID

            if (Items != null)
            {
                // The loop runs over the copy returned by FindAll, so Remove on this list is
                // allowed inside it.
                foreach (SchaltzeitStructClass schaltzeit in Items) //Only two possible items
                {
                    try
                    {
                        // Remove deletes the first entry that is the same reference, or equal by
                        // Equals. Duplicates of one instance need one Remove each.
                        Remove(schaltzeit); //Try to remove current item
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// Clear list
        /// </summary>
        public new void Clear()
        {
            // Because this hides rather than overrides, a call through a
            // List<SchaltzeitStructClass> reference runs the base Clear without raising Changed.
            base.Clear();
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Number of switchingtimes in the list
        /// </summary>
        public new int Count()
        {
            // This is a method that hides the base property. Code that reads Count as a property
            // still gets the base value.
            return base.Count;
        }

        /// <summary>
        /// Switchingtimes as array
        /// </summary>
        public new SchaltzeitStructClass[] ToArray()
        {
            // This also hides the base method. The returned array is a new array, but it holds the
            // same entry references.
            return base.ToArray();
        }
    }
    #endregion
    /// <summary>
    /// SWT for UI class for visual only
    /// </summary>
    public class SWTForUIClass
    {
        #region Accesble variables
        public string _schaltZeitID { get; set; }
        public string _kanal { get; set; }
        public string _wochentage { get; set; }
        public string _schaltzeit { get; set; }
        public string _Impuls { get; set; }
        public string _Schaltfunktion { get; set; }
        public string _Schalttyp { get; set; }
        public string _Sonderfunktion { get; set; }
        public string _startDatum { get; set; }
        public string _stopDatum { get; set; }
        public string _stopZeit { get; set; }
        public string _SpecialFunctionImage { get; set; }
        public bool _DefaultView { get; set; }
        public bool _SC1813easyView { get; set; }
        public bool _PermanentView { get; set; }
        public bool _ZusatzView { get; set; }
        public bool _AktivierungView { get; set; }
        public bool _AktivierungView_Year { get; set; }
        public bool _DefualtImpulsView { get; set; }
        public bool _ZusatzImpulsView { get; set; }
        public bool _AstroView { get; set; }
        public bool _ExtraView { get; set; }
        public bool _RCView { get; set; }
        public bool _SPDefaultView { get; set; }
        public bool _SPImpulsView { get; set; }
        public bool _CenturyView { get; set; }
        private bool _isSpecialFunctionActive = true;
        public bool _IsSpecialFunctionActive
        {
            get => _isSpecialFunctionActive;
            set
            {
                // Switching the flag off collapses the special-function grid column to zero width.
                // Switching it on again sizes the column to its content.
                _isSpecialFunctionActive = value;
                SpecialFunctionColum = _isSpecialFunctionActive ? new GridLength(1, GridUnitType.Auto) : new GridLength(0, GridUnitType.Absolute);
            }
        }

        /// <summary>
        /// The default matches the flag's initial value of true, so the column is visible before
        /// the setter is ever used.
        /// </summary>
        public GridLength SpecialFunctionColum { get; set; } = new GridLength(1, GridUnitType.Auto);

        public string _SWTColor { get; set; }
        /// <summary>
        /// Background color of switchting time
        /// </summary>
        public string _SWTBackgrounColor { get; set; } = "Transparent";

        public string _SWTLabelBackgrounColor { get; set; }

        #endregion
    }
    /// <summary>
    /// Switchtime struct class for SWT in C
    /// </summary>
    public class SchaltzeitStructClass
    {
        #region Private variables
        private bool[] _kanal;
        private bool[] _wochentage;
        private int _schaltzeit;
        private int _stopZeit;
        private en_UsedSchalttyp _schalttyp;
        private en_UsedSchaltfunktion _schaltfunktion;
        private en_Available_Sonderfunktionen _sonderfunktion;
        /// <summary>
        /// These defaults use local time. CreateDefaultSWT overwrites both with UTC time.
        /// </summary>
        private DateTime _startDatum = DateTime.Now;
        private DateTime _stopDatum = DateTime.Now;
        private int _impuls;
        /// <summary>
        /// The default of 1 holds until a serial repeat sets another value.
        /// </summary>
        private int _RepeatSpecialFunctionValue = 1;
        private bool _YearExtensionForSWT;
        private int _SWTLink;
        /// <summary>
        /// -1 means the entry belongs to no century group. The list's delete and remover methods
        /// test for exactly this value.
        /// </summary>
        private int _CenturyID = -1;
        #endregion

        #region Accessable variables
        public bool[] Kanal { get => _kanal; set => _kanal = value; }
        public bool[] Wochentage { get => _wochentage; set => _wochentage = value; }
        public int Schaltzeit { get => _schaltzeit; set => _schaltzeit = value; }
        public int StopZeit { get => _stopZeit; set => _stopZeit = value; }
        public en_UsedSchalttyp Schalttyp { get => _schalttyp; set => _schalttyp = value; }
        public en_UsedSchaltfunktion Schaltfunktion { get => _schaltfunktion; set => _schaltfunktion = value; }
        public en_Available_Sonderfunktionen Sonderfunktion { get => _sonderfunktion; set => _sonderfunktion = value; }
        public DateTime StartDatum { get => _startDatum; set => _startDatum = value; }
        public DateTime StopDatum { get => _stopDatum; set => _stopDatum = value; }
        public int Impuls { get => _impuls; set => _impuls = value; }
        /// <summary>
        /// Value for function SerialRepeat
        /// </summary>
        public int RepeatSpecialFunctionValue { get => _RepeatSpecialFunctionValue; set => _RepeatSpecialFunctionValue = value; }
        /// <summary>
        /// if this SWT will be transmitted in a year extension mode
        /// </summary>
        public bool YearExtensionForSWT { get => _YearExtensionForSWT; set => _YearExtensionForSWT = value; }
        /// <summary>
        /// ID for Century solution
        /// </summary>
        public int CenturyID { get => _CenturyID; set => _CenturyID = value; }

        /// <summary>
        /// Use this int to connect two switchtings into one for example Ruhestrom
        /// LINK 0 = No Link
        /// LINK 1 = Die erste Schaltzeit
        /// LINK 2 = Die zweite Schaltzeit
        /// </summary>
        public int SWT_Link { get => _SWTLink; set => _SWTLink = value; }
        #endregion

        #region Functions
        /// <summary>
        /// Copy self
        /// </summary>
        /// <returns></returns>
        public SchaltzeitStructClass Copy()
        {
            // MemberwiseClone is shallow. The copy shares the Kanal and Wochentage arrays, so
            // changing a weekday on one changes it on the other.
            return (SchaltzeitStructClass)MemberwiseClone();
        }

        /// <summary>
        /// Check if this swt is equal to another swt
        /// </summary>
        /// <param name="Tocheck"></param>
        /// <returns></returns>
        public bool CheckIfSWTEquals(SchaltzeitStructClass Tocheck)
        {
            bool Result = true;
            // Kanal and Wochentage must not be null on either entry, because SequenceEqual throws
            // on a null sequence.
            if (CenturyID != Tocheck.CenturyID)
            {
                return false;
            }

            if (Impuls != Tocheck.Impuls)
            {
                return false;
            }

            if (!Kanal.SequenceEqual(Tocheck.Kanal))
            {
                return false;
            }

            if (RepeatSpecialFunctionValue != Tocheck.RepeatSpecialFunctionValue)
            {
                return false;
            }

            if (Schaltfunktion != Tocheck.Schaltfunktion)
            {
                return false;
            }

            if (Schalttyp != Tocheck.Schalttyp)
            {
                return false;
            }

            if (Schaltzeit != Tocheck.Schaltzeit)
            {
                return false;
            }

            if (Sonderfunktion != Tocheck.Sonderfunktion)
            {
                return false;
            }

            // Dates are compared by day, month and year only. Two entries whose dates differ only
            // in time of day count as equal.
            if (StartDatum.Day != Tocheck.StartDatum.Day)
            {
                return false;
            }

            if (StartDatum.Month != Tocheck.StartDatum.Month)
            {
                return false;
            }

            if (StartDatum.Year != Tocheck.StartDatum.Year)
            {
                return false;
            }

            if (StopDatum.Day != Tocheck.StopDatum.Day)
            {
                return false;
            }

            if (StopDatum.Month != Tocheck.StopDatum.Month)
            {
                return false;
            }

            if (StopDatum.Year != Tocheck.StopDatum.Year)
            {
                return false;
            }

            if (StopZeit != Tocheck.StopZeit)
            {
                return false;
            }

            if (SWT_Link != Tocheck.SWT_Link)
            {
                return false;
            }

            if (!Wochentage.SequenceEqual(Tocheck.Wochentage))
            {
                return false;
            }

            if (YearExtensionForSWT != Tocheck.YearExtensionForSWT)
            {
                return false;
            }

            return Result;
        }
        #endregion
    }
    /// <summary>
    /// Switchtime Model class
    /// </summary>
    public static class SWTModel
    {
        #region Create new SWT
        /// <summary>
        /// Create a new SWT object for new SWT
        /// </summary>
        /// <returns>Filled SWT</returns>
        public static async Task<SchaltzeitStructClass> CreateNewSWT(UserProject project)
        {
            // This stays NichtSchalten unless a channel with a free weekday is found below.
            en_UsedSchaltfunktion Schaltfunktion = en_UsedSchaltfunktion.NichtSchalten; //Start with no astrofunction 
            SchaltzeitStructClass newSWT = CreateDefaultSWT(project); //Create new SWT

            // Without the astro switching type on this clock, the entry keeps all defaults from
            // CreateDefaultSWT.
            if (project.ClockSettings.clockFunctions.Schalttypen.Contains(en_Available_Schalttypen.Astrotyp)) //Check if Schalttyp is available
            {
                //Create task list
                List<Task<AstroTaskResult>> AstroUsedTasks = new List<Task<AstroTaskResult>>();

                //Add the task, that checks if Astrofunction is avialable for Channel x
                for (int i = 0; i < newSWT.Kanal.Count(); i++)
                {
                    // The order of these four calls sets the preference. Channel 0 is tried first,
                    // with sunrise before the others, and the first function that is not full
                    // wins.
                    AstroUsedTasks.Add(CheckifAstroFullForChannel(en_UsedSchaltfunktion.Sonnenaufgang, project, i));
                    AstroUsedTasks.Add(CheckifAstroFullForChannel(en_UsedSchaltfunktion.Dachshund, project, i));
                    AstroUsedTasks.Add(CheckifAstroFullForChannel(en_UsedSchaltfunktion.Sonnenuntergang, project, i));
                    AstroUsedTasks.Add(CheckifAstroFullForChannel(en_UsedSchaltfunktion.Totenglocken, project, i));
                }
                //Wait for all tasks to finish
                await Task.WhenAll(AstroUsedTasks);

                //Check if the async tasks return free weekdays for the task
                bool WeekdayIsAvailable = false;
                // The tasks are walked in the order they were added, so the pick is not affected
                // by which task finished first.
                foreach (Task<AstroTaskResult> task in AstroUsedTasks)
                {
                    // A false result means the function is not full on that channel. An untouched
                    // weekdaysUsed is all false, so a function with no entries offers all seven
                    // days.
                    if (!task.Result.result)
                    {
                        //Check if there are any free weekdays for this async task
                        if (task.Result.weekdaysUsed.Any(x => x == false))
                        {
                            //Create filled weekdays array for new SWT
                            for (int i = 0; i < 7; i++)
                            {
                                // Only the weekdays not yet used by this function are switched on
                                // in the new entry.
                                newSWT.Wochentage[i] = !task.Result.weekdaysUsed[i];
                            }
                            Schaltfunktion = task.Result.schaltfunktion;//Took the first available for this clock
                            // Channel 0 was set by the default. Clearing it first leaves exactly
                            // the chosen channel set, which also holds when the chosen channel is
                            // 0.
                            newSWT.Kanal[0] = false;
                            newSWT.Kanal[task.Result.Channel] = true;
                            WeekdayIsAvailable = true;
                            break;
                        }
                    }
                }

                // Schaltfunktion is still NichtSchalten here, so the switch below falls into the
                // default case.
                if (!WeekdayIsAvailable)
                {
                    //If there are no free channel for astrofunction, set schalttyp to 24h, but without logo
                    newSWT.Schalttyp = en_UsedSchalttyp.Eigen24h;
                }
            }
            else
            {
                Schaltfunktion = en_UsedSchaltfunktion.NichtSchalten;
            }

            //Set the standart setting depending on the schaltfunktion
            switch (Schaltfunktion)
            {
                //For totenglucke
                case en_UsedSchaltfunktion.Totenglocken:
                    // If these values are minutes, as the 1320 = 22:00 case states, 90 is 01:30
                    // and 300 below is 05:00.
                    newSWT.Schaltzeit = 90;
                    newSWT.Schaltfunktion = en_UsedSchaltfunktion.Totenglocken;
                    break;
                //for suunrise
                case en_UsedSchaltfunktion.Sonnenaufgang:
                    newSWT.Schaltzeit = 90;
                    newSWT.Schaltfunktion = en_UsedSchaltfunktion.Sonnenaufgang;
                    break;
                //for dachshun
                case en_UsedSchaltfunktion.Dachshund:
                    newSWT.Schaltzeit = 1320; //22:00 in minutes
                    newSWT.Schaltfunktion = en_UsedSchaltfunktion.Dachshund;
                    break;
                //for sunset
                case en_UsedSchaltfunktion.Sonnenuntergang:
                    newSWT.Schaltzeit = 300;
                    newSWT.Schaltfunktion = en_UsedSchaltfunktion.Sonnenuntergang;
                    break;
                //If astro function is not available and schalttyp is 24h
                default:
                    // This also covers the case where no astro function was free and Schalttyp was
                    // set to Eigen24h.
                    newSWT.Schaltfunktion = en_UsedSchaltfunktion.NichtSchalten;
                    break;
            }
            //We suppose that the default settings already fit to not using an astrofunction

            //Return new SWT
            return newSWT;
        }

        /// <summary>
        /// Create an new SWT with default settings
        /// </summary>
        /// <returns></returns>
        public static SchaltzeitStructClass CreateDefaultSWT(UserProject project)
        {
            SchaltzeitStructClass NewSWT = new SchaltzeitStructClass();
            NewSWT.Schaltzeit = 0;
            NewSWT.Schalttyp = en_UsedSchalttyp.Standard24h;
            NewSWT.Sonderfunktion = en_Available_Sonderfunktionen.Normal;
            DateTime datum = DateTime.UtcNow;

            NewSWT.StartDatum = datum;
            NewSWT.StopDatum = datum;
            // 1439 = 24 * 60 - 1, the last minute of the day (23:59), if the value is in minutes.
            NewSWT.StopZeit = 1439;
            NewSWT.Impuls = 1;
            NewSWT.Wochentage = new bool[] { true, true, true, true, true, true, true };
            // Channels must be at least 1, or the index 0 below throws. The array starts all
            // false; the next line rebuilds it the same size.
            NewSWT.Kanal = new bool[project.ClockSettings.Channels];
            NewSWT.Kanal = Enumerable.Repeat(false, NewSWT.Kanal.Count()).ToArray();
            NewSWT.Kanal[0] = true;

            return NewSWT;
        }

        /// <summary>
        /// Copy a swt
        /// </summary>
        /// <param name="originalSWT"></param>
        /// <returns></returns>
        public static SchaltzeitStructClass CopySWT(SchaltzeitStructClass originalSWT)
        {
            // Kanal and Wochentage are shared with the original, not copied.
            // RepeatSpecialFunctionValue is taken from the original.
            SchaltzeitStructClass NewSWT = new SchaltzeitStructClass()
            {
                Impuls = originalSWT.Impuls,
                RepeatSpecialFunctionValue = originalSWT.RepeatSpecialFunctionValue,
                Kanal = originalSWT.Kanal,
                Schaltfunktion = originalSWT.Schaltfunktion,
                Schalttyp = originalSWT.Schalttyp,
                Schaltzeit = originalSWT.Schaltzeit,
                Sonderfunktion = originalSWT.Sonderfunktion,
                StartDatum = originalSWT.StartDatum,
                StopDatum = originalSWT.StopDatum,
                StopZeit = originalSWT.StopZeit,
                Wochentage = originalSWT.Wochentage,
                YearExtensionForSWT = originalSWT.YearExtensionForSWT,
                CenturyID = originalSWT.CenturyID,
                SWT_Link = originalSWT.SWT_Link
            };
            return NewSWT;
        }
        #endregion

        #region Function for checking if Astrofunction are avialable
        /// <summary>
        /// Function for checking if Astrofunctions are available
        /// </summary>
        /// <returns>List of the astrofunctions that are configured, per channel</returns>
        public static List<(en_UsedSchaltfunktion schaltfunktion, int Channel, bool Result)> CheckSWTListForAstroFunctions(UserProject project)
        {
            List<(en_UsedSchaltfunktion schaltfunktion, int Channel, bool Result)> result = new List<(en_UsedSchaltfunktion schaltfunktion, int Channel, bool Result)>();
            // Only sunrise is checked. Each channel on which it is found adds one tuple, with that
            // channel number.
            for (int channel = 0; channel < project.ClockSettings.Channels; channel++)
            { 
                (bool, int) localResult = CheckIfAstroXUsedForChannel(en_UsedSchaltfunktion.Sonnenaufgang, project, channel);
                if (localResult.Item1)
                    result.Add((en_UsedSchaltfunktion.Sonnenaufgang, localResult.Item2, localResult.Item1));
            }
            return result;
        }

        /// <summary>
        /// Seperate a list with only the switchingtime for one channel
        /// </summary>
        /// <param name="ChannelToCheck">Channel to seperate the switchingtime for</param>
        /// <returns></returns>
        public static List<SchaltzeitStructClass> SeperateChannelListFromSWTList(UserProject project, int ChannelToCheck)
        {
            // Only entries whose channel mask equals exactly this one channel are returned.
            // Entries switching several channels are left out. ChannelToCheck must be below
            // Channels, or the index throws.
            bool[] Channels = new bool[project.ClockSettings.Channels];
            Channels = Enumerable.Repeat(false, Channels.Length).ToArray();
            Channels[ChannelToCheck] = true;
            // ToList copies the list, so the result does not change when UserSWTList is later
            // edited.
            return project.UserSWTList.ToList().FindAll(x => x.Kanal.SequenceEqual(Channels));
        }

        /// <summary>
        /// Check if Astrofunction X is already was specified for a certain Channel
        /// </summary>
        /// <param name="schaltfunktion">Astrofunction to check</param>
        /// <param name="ChannelToCheck">Channel to check</param>
        /// <returns>(If SWT with this function and channel is found, checked channel)</returns>
        public static (bool, int) CheckIfAstroXUsedForChannel(en_UsedSchaltfunktion schaltfunktion, UserProject project, int ChannelToCheck)
        {
            bool found = false;
            bool[] Channels = new bool[project.ClockSettings.Channels];
            Channels = Enumerable.Repeat(false, Channels.Length).ToArray();
            Channels[ChannelToCheck] = true;
            //Seperate list for current channel
            List<SchaltzeitStructClass> ChannelList = SeperateChannelListFromSWTList(project, ChannelToCheck);

            // SeperateChannelListFromSWTList never returns null, so only the empty check below can
            // end the method early.
            if (ChannelList == null)
            {
                return (found, ChannelToCheck);
            }

            if (ChannelList.Count == 0)
            {
                return (found, ChannelToCheck);
            }

            // Presence of one entry with this function is enough. Weekdays are not considered
            // here.
            SchaltzeitStructClass SearchedSWT = ChannelList.Find(x => x.Schaltfunktion == schaltfunktion);
            if (SearchedSWT != null)
            {
                found = true;
                Channels = SearchedSWT.Kanal;
            }

            return (found, ChannelToCheck);
        }

        /// <summary>
        /// Check if astrofunction X is fully used for channel
        /// </summary>
        /// <returns></returns>
        public static Task<AstroTaskResult> CheckifAstroFullForChannel(en_UsedSchaltfunktion schaltfunktion, UserProject project, int ChannelToCheck)
        {
            AstroTaskResult result = new AstroTaskResult();
            result.Channel = ChannelToCheck;
            result.schaltfunktion = schaltfunktion;

            List<SchaltzeitStructClass> ChannelList = SeperateChannelListFromSWTList(project, ChannelToCheck);
            // An empty result leaves result false and weekdaysUsed all false, meaning every
            // weekday is free.
            List<SchaltzeitStructClass> FoundSWTs = ChannelList.FindAll(x => x.Schaltfunktion == schaltfunktion); //Search for switchingtimes for certain astrofunctions

            //If list is empty return false
            if (FoundSWTs.Count == 0)
            {
                result.result = false;
            }

            foreach (SchaltzeitStructClass SWTFound in FoundSWTs)
            {
                // This guard sits inside the loop, so it only takes effect when matching entries
                // exist.
                if ((ChannelToCheck) >= project.ClockSettings.Channels)
                {
                    //Return default value
                    return Task.FromResult(result);
                }

                // This is always true for entries from the channel list, because their mask has
                // exactly this channel set.
                if (SWTFound.Kanal[ChannelToCheck])
                {
                    if (FoundSWTs == null) //Don't check empty lists
                    {
                        result.result = false;
                        result.weekdaysUsed = new bool[7];
                    }
                    else
                    {
                        bool[] Returnboolean = new bool[7];
                        foreach (SchaltzeitStructClass SWTElement in FoundSWTs)
                        {
                            // One entry covering the whole week makes the function full on every
                            // day.
                            if (SWTElement.Wochentage.All(x => x == true))
                            {
                                Returnboolean = Enumerable.Repeat(true, 7).ToArray();
                                break;
                            }

                            // These are the indices of the weekdays switched on in this entry. For
                            // example, Monday and Wednesday on give 0 and 2.
                            foreach (var indexAndWeekday in SWTElement.Wochentage.Select((t, i) => new { Index = i, Value = t }).Where(p => p.Value == true).Select(p => p.Index))
                            {
                                if (Returnboolean[indexAndWeekday])
                                {
                                    // A weekday covered by two entries counts as full. The method
                                    // returns at once, with weekdaysUsed still at its initial
                                    // all-false value.
                                    result.result = true;
                                    return Task.FromResult(result);
                                }
                                else
                                {
                                    Returnboolean[indexAndWeekday] = true;
                                }
                            }
                        }

                        // The union of all entries' weekdays is built anew for each outer entry,
                        // so every pass gives the same result.
                        if (Returnboolean.All(x => x == true))
                        {
                            result.result = true;
                            result.weekdaysUsed = Returnboolean;
                            // All seven days taken ends the outer loop, since later passes could
                            // not change the outcome.
                            break;
                        }
                        else
                        {
                            // With at least one free day, weekdaysUsed tells CreateNewSWT exactly
                            // which days remain open.
                            result.result = false;
                            result.weekdaysUsed = Returnboolean;
                        }
                    }
                }
            }
            return Task.FromResult(result);
        }

        
        /// <summary>
        /// Result class for user create new SWT
        /// </summary>
        public class AstroTaskResult
        {
            /// <summary>
            /// Result of the async task
            /// </summary>
            public bool result { get; set; }

            /// <summary>
            /// Switching function of the result
            /// </summary>
            public en_UsedSchaltfunktion schaltfunktion { get; set; }

            /// <summary>
            /// Channel of the result
            /// </summary>
            public int Channel { get; set; }

            /// <summary>
            /// Result of weekdays that are used from SWT of the schaltfunktion
            /// </summary>
            public bool[] weekdaysUsed { get; set; } = new bool[7];
        }

        #endregion
    }
}
