/*
 * Presents choices to the user and returns the pick as an Item. AwaitForUserChoice is the common
 * end point: it opens the custom action popup only when more than one entry exists, builds an Item
 * directly from a single entry, and returns an empty Item for an empty list. The other three
 * methods first build the entry list, taken from the distinct transfer technologies of the
 * available clocks, the distinct function types of the given clocks, or any sequence of T. The
 * first two also skip the popup themselves when only one distinct value is found.
 */
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using Save_n_carry.Views;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Plugin.Clocks.TransferTechnology;
using static Plugin.Clocks.ClockFunctions;
using static Save_n_carry.Models.Helper.CustomListClass;
using Plugin.Clocks;
using Plugin.LocationSettingsPlugin;
using System.Numerics;
using Save_n_carry.Models.Project;
using AppLanguages.AppResources.Notifications;

namespace Save_n_carry.Models
{
    /// <summary>
    /// Only WaitForItemChoose takes values of T; the other methods use T only to call
    /// AwaitForUserChoice on the same generic class.
    /// </summary>
    public static class UserChoiceActions<T>
    {
        /// <summary>Zeigt ein Action Fenster an um eine Auswahl treffen zu können.</summary>
        /// <param name="Headline">Der Überschriftstext</param>
        /// <param name="ListOfItemsToChooseFrom">Liste der auswählbaren Listenelemente</param>
        /// <param name="ItemToScrollTo">Listenelement in der Ansicht zu welchem gescrollt werden soll.</param>
        /// <param name="cancelToken">Aufruf abbrechen.</param>
        /// <returns Item="Item">Item beinhaltet die Gewählte Liste, dessen Text und Enumeration als int Wert.</returns>
        public static async Task<Item> AwaitForUserChoice(string Headline, List<CustomDisplayActionList> ListOfItemsToChooseFrom, CustomDisplayActionList ItemToScrollTo = null, CancellationToken cancelToken = default)
        {
            // Fixed arguments for the popup call below, together with the false flag and the two
            // nulls; none of them come from the caller.
            int LastSelectedItem = 10;
            int SelectedItem_HeaderSize = 35;
            bool IsLoopNeeded = false;

            Item NewItem = new Item();


            // There are three outcomes. More than one entry opens the popup. Exactly one entry
            // returns without showing anything, and ItemToScrollTo and cancelToken are then
            // unused. An empty list returns an empty Item rather than null. A null list throws
            // NullReferenceException on Count.
            if (ListOfItemsToChooseFrom.Count > 1)
            {
                                                                                                      
                NewItem = await DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(Headline, ListOfItemsToChooseFrom, 
                    ItemToScrollTo, LastSelectedItem, SelectedItem_HeaderSize, IsLoopNeeded, null, null, cancelToken);
                // A null result and an Item whose text, description and object are all null are
                // both turned into null. On the popup path, null is therefore the caller's sign
                // that nothing usable came back.
                if (NewItem == null)
                {
                    return null;
                }
                else if (NewItem.ItemText == null && NewItem.ItemDescription == null && NewItem.ObjectOfItem == null)
                {
                    return null;
                }
            }
            else if (ListOfItemsToChooseFrom.Count == 1)
            {
                // With exactly one entry, the Item is built from that entry. Its en_PopUpResult is
                // set to SAVE_CLICKED.
                CustomDisplayActionList ListItem = ListOfItemsToChooseFrom.ElementAt(0);

                NewItem = new Item() { ItemText = ListItem.DisplayText, en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED };
                if(ListItem.DescriptionText != null)
                {
                    NewItem.ItemDescription = ListItem.DescriptionText;
                }

                // For a single entry, ObjectOfItem holds its IntEnum value. For lists built by
                // WaitForItemChoose this is the element's int value, or -1.
                NewItem.ObjectOfItem = ListItem.IntEnum;
            }
            else
            {
                return new Item();

            }

            return NewItem;
        }



        /// <summary>
        /// Wartet darauf bis der Bediener eine Übertragungsart (Funk, IR, NFC, Cable) auswählt.
        /// Ist nur eine Übertragungsart verfügbar, wird diese ohne Auswahl zurückgegeben.
        /// </summary>
        /// <param name="Headline">Der Überschriftstext</param>
        /// <param name="cancelToken">Aufruf abbrechen.</param>
        /// <returns Item="Item">Item mit der gewählten Übertragungsart in ObjectOfItem.</returns>
        public static async Task<Item> WaitForUserChooseTransfertechnology(string Headline, CancellationToken cancelToken = default)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            List<en_Transfertechnology> TransferTechnologyList = new List<en_Transfertechnology>();

            object NewItemObject = null;
            TransferTechnologyList.Clear();

            // Collects each distinct technology in first-seen order. NewItemObject ends up as the
            // last newly added value, which is the only value when a single technology exists. The
            // Count == 0 branch does the same as the Contains check for the first clock.
            foreach (IClockSettings clock in Project.Clocks.AvailableClocks)
            {
                en_Transfertechnology clockTechnology = clock.transferTechnology.Technology;

                if (TransferTechnologyList.Count == 0)
                {
                    TransferTechnologyList.Add(clockTechnology);
                    NewItemObject = clockTechnology;
                }
                else
                {
                    if(TransferTechnologyList.Contains(clockTechnology) == false)
                    {
                        TransferTechnologyList.Add(clockTechnology);
                        NewItemObject = clockTechnology;
                    }
                }
            }
            sw.Stop();

            List<CustomDisplayActionList> itemToChoose = CustomOEMTextHelper.GetOEMLabelsForEasyAndPro4AndTransferTechnologie(TransferTechnologyList); ;
                                                                                                                                                       
                                                                                                                                                       
            // With several technologies the popup decides and the chosen entry supplies the
            // result. Headline is used only on this path.
            if (TransferTechnologyList.Count > 1)
            {
                return await UserChoiceActions<T>.AwaitForUserChoice(Headline, itemToChoose, null, cancelToken);
            }
            else if (TransferTechnologyList.Count == 1)
            {

                // Requires the helper to return at least one label for a single technology. An
                // empty label list makes ElementAt throw ArgumentOutOfRangeException.
                return new Item() { ItemText = itemToChoose.ElementAt(0).DisplayText, ObjectOfItem = NewItemObject, en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED };
            }
            else
            {
                // No available clocks gives an empty Item, not null.
                return new Item();
            }
        }

        /// <summary>
        /// Waits for user to choose clockfunction typ. 
        /// If only one clockfunction typ is available, it is returned without a choice.
        /// </summary>
        /// <param name="source">Die Uhren, deren Funktionstypen zur Auswahl stehen.</param>
        /// <param name="cancelToken">Aufruf abbrechen.</param>
        /// <returns Item="Item">Item mit dem gewählten Funktionstyp in ObjectOfItem.</returns>
        public static async Task<Item> WaitForUserToChooseClockfunctionTyp(IEnumerable<IClockSettings> source, CancellationToken cancelToken = default)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            List<en_ClockfunctionType> clockfunctionTypes = new List<en_ClockfunctionType>();
            object NewItemObject = null;
            clockfunctionTypes.Clear();


            // Deduplicates exactly as the transfer-technology method does, so NewItemObject is the
            // sole type when only one exists.
            foreach(IClockSettings clock in source)
            {
                en_ClockfunctionType currentClockfunctionType = clock.clockFunctions.ClockFunctionType;

                if(clockfunctionTypes.Count == 0)
                {
                    clockfunctionTypes.Add(currentClockfunctionType);
                    NewItemObject = currentClockfunctionType;
                }
                else
                {
                    if (!clockfunctionTypes.Contains(currentClockfunctionType))
                    {
                        clockfunctionTypes.Add(currentClockfunctionType);
                        NewItemObject = currentClockfunctionType;
                    }
                    
                }
            }
            sw.Stop();

            List<CustomDisplayActionList> itemToChoose = CustomOEMTextHelper.GetLabelsForClockfunctionTypes(clockfunctionTypes);

            if (clockfunctionTypes.Count > 1)
            {
                // The popup title is always the localized AD_Error_Uhrentyp text; the caller
                // cannot set it.
                return await UserChoiceActions<T>.AwaitForUserChoice(Localization.AD_Error_Uhrentyp, itemToChoose, null, cancelToken);
            }
            // Reached with zero or one type. An empty source, or a helper returning no labels,
            // yields an empty Item before element 0 is read.
            if (clockfunctionTypes.Count == 0 || itemToChoose == null || itemToChoose.Count == 0)
            {
                return new Item();
            }
            return new Item() { ItemText = itemToChoose.ElementAt(0).DisplayText, ObjectOfItem =  NewItemObject,en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED};
        }

        /// <summary>
        /// Turns each element of source into an entry whose text comes from EnumToStringConverter
        /// and whose IntEnum is the element's int value. It then hands the list to
        /// AwaitForUserChoice, so a one-element source returns without a popup and an empty source
        /// returns an empty Item. A null source throws in the foreach.
        /// </summary>
        public static async Task<Item> WaitForItemChoose(string Headline, IEnumerable<T> source, Func<T, string> EnumToStringConverter, string ItemToScrollTo = null, CancellationToken cancelToken = default)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            List<CustomDisplayActionList> ItemToChoose = new List<CustomDisplayActionList>();
            CustomDisplayActionList ListViewScrollItem = null; ;

            
            // The scroll target is a new entry carrying only DisplayText, not one of the entries
            // built below.
            if(ItemToScrollTo != null)
            {
                ListViewScrollItem = new CustomDisplayActionList();
                ListViewScrollItem.DisplayText = ItemToScrollTo;
            }

            foreach (T item in source)
            {
                string ItemString = EnumToStringConverter.Invoke(item);
                int intItem = -1;
                try
                {
                    // Unboxing to int succeeds for int values and for enums whose underlying type
                    // is int, so an enum member with value 3 gives 3. Any other type, or a null
                    // element, throws here; the catch keeps -1.
                    intItem = (int)(object)item;
                }
                catch(Exception)
                {
                }
                ItemToChoose.Add(new CustomDisplayActionList() { DisplayText = ItemString, IntEnum = intItem });
            }

            sw.Stop();

            // Cancellation is passed on only when the popup actually opens.
            return await UserChoiceActions<T>.AwaitForUserChoice(Headline, ItemToChoose,ListViewScrollItem, cancelToken);
        }
    }
}
