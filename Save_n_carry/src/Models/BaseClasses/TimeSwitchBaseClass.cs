/*
 * Base model of a time switch. It builds the settings and options rows shown in the settings view
 * and edits those grouped lists in place. Lookups, edits, removals and insertions all walk every
 * group of an ObservableCollection<RemoteSettingsList> and match rows by their en_Settings key.
 * The only setting it changes itself is the summer-time rule, through a choice popup guarded by
 * the shared IsUserChoicePopAlreadyOpen flag so that a double tap opens it once.
 */
using AppLanguages;
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.BaseClasses.Properties;
using Save_n_carry.Models.Project;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Save_n_carry.Models.BaseClasses
{
    using RemoteSettings = Save_n_carry.Models.RemoteSettings.RemoteSettingsClass.RemoteSettings;

    public class TimeSwitchBaseClass
    {
        public string Clockname { get; set; }

        public int ChannelCount { get; set; }

        public int MaxSWTs { get; set; }

        public SWTListClass SWTList { get; set; }

        public Plugin.Clocks.ClockFunctions.en_ClockfunctionType ClockFunktionType { get; set; }

        public SummertimeProps SummertimeProps { get; set; } = new SummertimeProps();

        /// <summary>
        /// Result of GetItemPosition: the index within a group and that group's name. A Position of
        /// -1 and an empty Group mean the key wasn't found.
        /// </summary>
        public class PositionAndGroup
        {
            public int Position { get; set; } = -1;
            public string Group { get; set; } = string.Empty;
        }

        /// <summary>
        /// Token passed to the summer-time choice popup as its close signal.
        /// </summary>
        CancellationTokenSource ClosePopUpPageToken = new CancellationTokenSource();
        /// <summary>
        /// Set while a popup or page opened through OpenPopUpOrPageOnce is awaited; a second
        /// request during that time gets an empty string instead of a second popup.
        /// </summary>
        bool IsUserChoicePopAlreadyOpen {get;set;}

        /// <summary>
        /// Gets the settings item from the List
        /// </summary>
        /// <param name="SettingsList"></param>
        /// <param name="Setting"></param>
        /// <returns></returns>
        public RemoteSettings GetSettingsItem(ObservableCollection<RemoteSettingsList> SettingsList, en_Settings Setting)
        {
            // Starts with a fresh empty item, so a key found in no group returns that placeholder,
            // not null. If the key is in several groups, the last group's match wins.
            RemoteSettings Item = new RemoteSettings();
            SettingsList.ToList().ForEach(x =>
            {
                var searchSetting = x.ToList().FirstOrDefault(search => (search.ItemSettings == Setting));
                if (searchSetting != null)
                {
                    Item = searchSetting;
                }
            });
            return Item;
        }

        /// <summary>
        /// Changes the setting item in the list
        /// </summary>
        /// <param name="SettingsList"></param>
        /// <param name="SettingsItem"></param>
        /// <param name="NewValue"></param>
        /// <returns></returns>
        public bool ChangeSettingsItem(ObservableCollection<RemoteSettingsList> SettingsList, en_Settings SettingsItem, string NewValue)
        {
            // Updates the first matching row in every group, so a key present in two groups
            // changes in both. Returns false when no group holds the key.
            bool ItemChanged = false;
            SettingsList.ToList().ForEach(x =>
            {
                var searchSetting = x.ToList().FirstOrDefault(search => (search.ItemSettings == SettingsItem));
                if (searchSetting != null)
                {
                    searchSetting.ItemValue = NewValue;
                    ItemChanged = true;
                }
            });
            return ItemChanged;
        }

        /// <summary>
        /// Changes a setting based on the enum en_Settings
        /// </summary>
        /// <param name="value"></param>
        /// <returns>string with new setting</returns>
        public virtual async Task<string> ChangeSettings(RemoteSettings value)
        {
            // Only the summer/winter setting is handled here. Every other key returns an empty
            // string, which SettingsViewModel reads as nothing changed.
            string sNewValue = string.Empty;
            if (value.ItemSettings == en_Settings.en_SummerWinter)
            {
                // OpenSummertimesPage starts running as soon as it is called, so the flag is
                // checked first to avoid starting a second popup.
                if (IsUserChoicePopAlreadyOpen != true)
                    sNewValue = await OpenPopUpOrPageOnce(OpenSummertimesPage());
            }
            return sNewValue;
        }

        /// <summary>
        /// Replaces a List of Items with a new List. It allows to inject elements into the list
        /// Example: ItemsToAdd = January;February;March <--->ItemsToReplace = March, ItemsToAdd at January
        /// the method looks for the position in the list of the first item of the list to replace and component the list
        /// </summary>
        /// <param name="SettingsList"></param>
        /// <param name="ItemsToAdd"></param>
        /// <param name="ItemsToReplace"></param>
        public virtual void ReplaceItems(ObservableCollection<RemoteSettingsList> SettingsList, List<RemoteSettings> ItemsToAdd, List<RemoteSettings> ItemsToReplace)
        {
            // With no item to replace there is no anchor position, so the list is left untouched.
            if (ItemsToReplace.Count == 0)
                return;
            var ID = ItemsToReplace.First().ItemSettings;
            PositionAndGroup pos = GetItemPosition(SettingsList, ID);
            if (pos.Position == -1) // Item not found
                return;

            // Adding before removing puts the new items where the replaced one stood, at the
            // position of the first item to replace. Example: group [A, B, C], replace [B], add
            // [X, Y]. B is at index 1, so X and Y are inserted at 1 and 2, giving [A, X, Y, B, C];
            // then B is removed, leaving [A, X, Y, C].
            AddItems(SettingsList, ItemsToAdd, pos);

            // remove the items
            ItemsToReplace.ForEach(x =>
            {
                RemoveItem(SettingsList, x);
            });
        }

        public void RemoveItem(ObservableCollection<RemoteSettingsList> SettingsList, RemoteSettings SettingsItem)
        {
            // Removes the first row with the item's key from every group. ToList copies the
            // groups, and each group's search finishes before its Remove runs.
            SettingsList.ToList().ForEach(x =>
            {
                var searchSetting = x.ToList().FirstOrDefault(search => (search.ItemSettings == SettingsItem.ItemSettings));
                if (searchSetting != null)
                    x.Remove(searchSetting);
            });
        }

        public PositionAndGroup GetItemPosition(ObservableCollection<RemoteSettingsList> SettingsList, en_Settings SettingsItem)
        {
            // Position keeps its -1 default when no group contains the key; when several groups
            // do, the last one scanned overwrites the result. The index is within that group, not
            // across all groups.
            PositionAndGroup posAndGroup = new PositionAndGroup();
            SettingsList.ToList().ForEach(x =>
            {
                int Position = x.ToList().FindIndex(search => (search.ItemSettings == SettingsItem));
                if (Position >= 0)
                {
                    posAndGroup.Position = Position;
                    posAndGroup.Group = x.GroupName;
                }
            });
            return posAndGroup;
        }

        public void AddItems(ObservableCollection<RemoteSettingsList> SettingsList, List<RemoteSettings> ItemsToAdd, PositionAndGroup positionAndGroup)
        {
            SettingsList.ToList().ForEach(Group =>
            {
                // Empty or unnamed groups are skipped, so items can't be added to a group that has
                // no rows yet or a null name.
                if (Group.Count == 0 || Group.GroupName == null)
                    return;
                // Matching is by group name, so every group sharing that name receives the items.
                if (Group.GroupName.Equals(positionAndGroup.Group))
                {
                    int position = positionAndGroup.Position;
                    foreach (var item in ItemsToAdd)
                    {
                        // Incrementing position keeps ItemsToAdd in their given order, each one
                        // after the previous.
                        Group.Settings.Insert(position, item);
                        position++;
                    }
                }
            });
        }

        public virtual RemoteSettingsList GetUISettings()
        {
            RemoteSettingsList listSettings = new RemoteSettingsList();
            // The base switch offers one setting row, built from the current summer-time rule.
            listSettings.Add(SettingsToUiConverter.Create_SummerTime(SummertimeProps.SummertimeRule));
            return listSettings;
        }

        public virtual RemoteSettingsList GetUIOptions()
        {
            RemoteSettingsList listOptions = new RemoteSettingsList();
            return listOptions;
        }

        /// <summary>
        /// The method opens a popup or page only once. If for example a user calclicks two times on an item
        /// an item will only open once
        /// </summary>
        /// <param name="myFunction"></param>
        /// <returns></returns>
        public virtual async Task<string> OpenPopUpOrPageOnce(Task<string> myFunction)
        {
            // The Task argument is already running when it arrives; this guard only decides
            // whether it is awaited and its result returned. A refused call returns an empty
            // string, which is why ChangeSettings checks the flag before creating the task.
            string result = string.Empty;
            if(IsUserChoicePopAlreadyOpen != true)
            {
                IsUserChoicePopAlreadyOpen = true;
                result = await myFunction;
                IsUserChoicePopAlreadyOpen = false;
            }
            return result;
        }

        public virtual async Task<string> OpenPopUpOrPageOnce(Task myFunction)
        {
            // Same guard for tasks without a result; the string returned here is always empty.
            string result = string.Empty;
            if (IsUserChoicePopAlreadyOpen != true)
            {
                IsUserChoicePopAlreadyOpen = true;
                await myFunction;
                IsUserChoicePopAlreadyOpen = false;
            }
            return result;
        }

        private async Task<string> OpenSummertimesPage()
        {
            // The current rule and its label are kept so a cancelled choice can report the
            // unchanged value.
            var BackupEnum = SummertimeProps.SummertimeRule;
            string BackupString = OptionsToUIConverter.DecodeEnumSommerWinterToString(BackupEnum);

            // Shows the available rules, each labelled by the same decoder, with the current
            // rule's label passed along.
            Views.Item NewItem = await UserChoiceActions<Plugin.Clocks.SummerTimes.en_SummerTimes>.WaitForItemChoose(
                AppLanguages.AppResources.Options.Localization.Options_TextSommerWinter,
                SummertimeProps.AvailableSummertimeRules,
                (Selection) => { return OptionsToUIConverter.DecodeEnumSommerWinterToString(Selection); },
                OptionsToUIConverter.DecodeEnumSommerWinterToString(BackupEnum),ClosePopUpPageToken.Token);
            // A null item means no choice was made: the rule stays as it was and the old label is
            // returned, which callers still see as a non-empty result.
            if (NewItem == null)
                return BackupString;
            else
                SummertimeProps.SummertimeRule = (Plugin.Clocks.SummerTimes.en_SummerTimes)NewItem.ObjectOfItem;
            // The stored choice, taken from ObjectOfItem, is decoded back into the label that the
            // settings row will show.
            return OptionsToUIConverter.DecodeEnumSommerWinterToString(SummertimeProps.SummertimeRule );
        }

        public virtual List<SWTForUIClass> GetUISWTs()
        {
            // Converts every SWT with the same fixed arguments (0, false, false), keeping
            // SWTList's order.
            List<SWTForUIClass> ListOfItems = new List<SWTForUIClass>();
            SWTList.ForEach(swt =>
            {
                ListOfItems.Add(SWTToUIConverter.ConvertSWTForUI(swt, 0, false, false));
            });
            return ListOfItems;
        }

    }
}
