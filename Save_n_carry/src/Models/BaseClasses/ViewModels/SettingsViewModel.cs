/*
 * View model for the settings page. On construction it asks the project's time switch for its
 * settings and options rows and binds them as two groups. Picking a row runs the switch's change
 * handler. A non-empty result is pushed over BLE when the switch is an available remote
 * CoreBLEDevice, then written into the bound list; if the BLE update fails, the previous value is
 * written instead.
 */
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Project;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;
using Save_n_carry.Views;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Save_n_carry.Models.BaseClasses.ViewModels
{
    using RemoteSettings = Save_n_carry.Models.RemoteSettings.RemoteSettingsClass.RemoteSettings;

    /// <summary>
    /// The class is the view model of Settings.cs View. <see cref="Settings"/>
    /// The class can be used by local and remote clocks. 
    /// </summary>
    public class SettingsViewModel : BaseNotifyPropertyChanged
    {
        private UserProject project { get; set; }
        private BLEDevice BLEDevice { get; set; }

        /// <summary>
        /// The send and settings buttons are hidden; only the home command is wired, in
        /// InitRelayCommands.
        /// </summary>
        private ButtonBarClass _ButtonBar = new ButtonBarClass()
        {
            IsSendButtonVisible = false,
            IsSettingsButtonVisible = false,
        };
        public ButtonBarClass ButtonBar
        {
            get { return _ButtonBar; }
            set
            {
                _ButtonBar = value;
                OnPropertyChanged("ButtonBar");
            }
        }

        private DebugWindowClass _DebugWindow = new DebugWindowClass();
        public DebugWindowClass DebugWindow
        {
            get { return _DebugWindow; }
            set
            {
                _DebugWindow = value;
                OnPropertyChanged("DebugWindow");
            }
        }

        private ObservableCollection<RemoteSettingsList> _SettingsList = new ObservableCollection<RemoteSettingsList>();
        public ObservableCollection<RemoteSettingsList> SettingsList
        {
            get { return _SettingsList; }
            set
            {
                _SettingsList = value;
                OnPropertyChanged("SettingsList");
            }
        }

        public SettingsViewModel(UserProject project, BLEDevice bLEDevice, bool isRemote)
        {
            this.project = project;
            BLEDevice = bLEDevice;
            // InitUIList calls project.TimeSwitch, so it must run after project is set above.
            InitRelayCommands();
            InitUIList();
        }

        private void InitRelayCommands()
        {
            ButtonBar.HomeTapped = new Command(HomeWasTapped);
        }

        private void HomeWasTapped(object obj)
        {
            GoBackToHomePageClass.GoBackToHomePage();
        }

        private void InitUIList()
        {
            // Options are fetched first but added after settings, so the settings group always
            // comes first. A group with no rows is still added but gets no name.
            SettingsList.Clear();
            RemoteSettingsList UISettings = new RemoteSettingsList();
            RemoteSettingsList UIOptions = new RemoteSettingsList();
            UIOptions = project.TimeSwitch.GetUIOptions();
            if (UIOptions.Count > 0)
                UIOptions.GroupName = AppLanguages.AppResources.Localization.Headline_Options ?? "";
            UISettings = project.TimeSwitch.GetUISettings();
            if (UISettings.Count > 0)
                UISettings.GroupName = AppLanguages.AppResources.Localization.Settings ?? "";
            SettingsList.Add(UISettings);
            SettingsList.Add(UIOptions);
        }

        private RemoteSettings _SelectedItem;
        public RemoteSettings SelectedItem
        {
            get => _SelectedItem;
            set
            {
                _SelectedItem = value;
                // Setting SelectedItem to null below re-enters this setter, and this return ends
                // that second pass. Clearing the selection lets the same row be picked again.
                if (_SelectedItem == null)
                    return;
                DoActionForSelectedItem(value);
                SelectedItem = null;
            }
        }

        async void DoActionForSelectedItem(RemoteSettings Item)
        {
            await DoChangeItemForUserSelection(Item);
        }

        /// <summary>
        /// Changes the settings to a new value
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        async Task DoChangeItemForUserSelection(RemoteSettings Item)
        {
            RemoteItemChanger itemChanger = new RemoteItemChanger();
            itemChanger.ItemToChange = Item;
            // Taken before ChangeSettings runs, while the row still holds its old value; the list
            // falls back to it if the remote update fails.
            itemChanger.BackupItem = project.TimeSwitch.GetSettingsItem(SettingsList, Item.ItemSettings);
            itemChanger.NewItemValue = await project.TimeSwitch.ChangeSettings(Item);
            // An empty string means nothing was chosen or the key has no handler, so neither the
            // device nor the list is touched.
            if (itemChanger.NewItemValue == string.Empty)
                return;

            if (CheckIfChangeValuesOnDevice(GetCoreBLEDevice()))
            {
                await ChangeItemOnRemoteDevice(itemChanger, GetCoreBLEDevice());
            }
            // Runs for local and remote switches alike; after a failed BLE update, NewItemValue
            // already holds the backup value.
            project.TimeSwitch.ChangeSettingsItem(SettingsList, Item.ItemSettings, itemChanger.NewItemValue);
        }

        private CoreBLEDevice GetCoreBLEDevice()
        {
            // Null when the time switch isn't a CoreBLEDevice, which keeps the change local.
            return project.TimeSwitch as CoreBLEDevice;
        }

        private bool CheckIfChangeValuesOnDevice(CoreBLEDevice coreBLEDevice)
        {
            bool result = false;
            // All three must hold: a BLE-backed switch that is a remote device and is currently
            // available.
            if (coreBLEDevice != null && coreBLEDevice.IsRemoteAvailable && coreBLEDevice.IsRemoteDevice)
            {
                result = true;
            }
            return result;
        }

        class RemoteItemChanger
        {
            public RemoteSettings ItemToChange { get; set; }
            public RemoteSettings BackupItem { get; set; }
            public string NewItemValue { get; set; } = string.Empty;
        }

        private async Task<bool> ChangeItemOnRemoteDevice(RemoteItemChanger Item, CoreBLEDevice BLEDevice)
        {
            bool Transmitresult = false;
            // On a failed transmit, the new value is replaced by the backup, so the caller
            // restores the old text.
            if (!await BLEDevice.UpdateSettingsViaBLE(Item.ItemToChange, Item.NewItemValue))
            {
                Item.NewItemValue = Item.BackupItem.ItemValue;
            }
            return Transmitresult;
        }

    }
}
