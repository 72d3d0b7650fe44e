/*
 * Builds the list of naming settings for one BLE device and sends a tapped item to the matching
 * change routine in StandardSettingsHelper. The constructor wires the home button, then fills
 * ItemList in a fixed order: per-channel name and visibility pairs, the friendly name, the
 * technical name and the PIN code. The technical name is read asynchronously and InitItemList is
 * not awaited, so the last two items can arrive after construction returns.
 * DoActionForSelectedItem picks the helper from the item's ItemSettings value, passing the same
 * BLEDevice used to build the list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;
using Xamarin.Forms;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public class NameOverviewViewModel : BaseViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; CallerMemberName fills in the calling member's
        /// name when none is passed.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public NameOverviewViewModel(BLEDevice BLEDevice)
        {
            // Assigned before the init calls because every item builder reads BLEDevice.
            this.BLEDevice = BLEDevice;

            InitButtonBar();
            InitItemList();
        }

        /// <summary>
        /// Setting types without a case here are ignored. Both channel-name kinds use
        /// ChangeChannelName and differ only by the flag: true for the combined item, false for a
        /// single channel.
        /// </summary>
        public override async void DoActionForSelectedItem(RemoteSettings value)
        {
            switch (value.ItemSettings)
            {
                case en_Settings.en_technicalName:
                    await StandardSettingsHelper.ChangeDeviceNumber(BLEDevice, value);
                    break;

                case en_Settings.en_friendlyName:
                    await StandardSettingsHelper.ChangeFriendlyName(BLEDevice, value);
                    break;

                case en_Settings.en_PinCode:
                    await StandardSettingsHelper.ChangePinCode(BLEDevice, value);
                    break;

                case en_Settings.en_ChannelFriendlyNameCombined:
                    await StandardSettingsHelper.ChangeChannelName(BLEDevice, value, true);
                    break;

                case en_Settings.en_ChannelFriendlyName:
                    await StandardSettingsHelper.ChangeChannelName(BLEDevice, value, false);
                    break;

                default:
                    break;
            }
        }

        void InitButtonBar()
        {
            ButtonBar.HomeTapped = new Command(HomeTapped);
        }

        async void InitItemList()
        {
            AddChannelNameItems();
            AddFriendlyNameItem();
            // Awaited so BLEDeviceTechnicalName is set and its item is added before the PIN code
            // step starts.
            await AddTechnicalNameItem();
            AddPinCodeItem();
        }

        private void AddChannelNameItems()
        {
            // Hybrid RC devices and the two listed EA types get no channel items; any other device
            // gets a name and visibility pair per channel.
            if (ClockTypeCheckerClass.CheckForHybridRC(BLEDevice.BLEDeviceStruct))
            {
                return;
            }

            if (ClockTypeCheckerClass.CheckIfEA_TypeIsOf(BLEDevice.BLEDeviceStruct, BLEProductDefines.en_Hybrid_DeviceType.hy_ea_RF_Redlab_or_eMail))
            {
                return;
            }

            if (ClockTypeCheckerClass.CheckIfEA_TypeIsOf(BLEDevice.BLEDeviceStruct, BLEProductDefines.en_Hybrid_DeviceType.hy_ea_RF))
            {
                return;
            }

            AddSingleChannelNames();
        }

        private void AddSingleChannelNames()
        {
            foreach (var channel in BLEDevice.BLEDeviceStruct.BT_DeviceSettings.ChannelSettings)
            {
                ItemList.Add(StandardSettingsHelper.CreateChannel_FriendlyName(channel, false));
                var channelVisibility = StandardSettingsHelper.CreateChannel_VisibleItem(channel);
                // The handler treats the sender as the toggled RemoteSettings item and forwards it
                // with the device struct and a true flag.
                channelVisibility.SwitchToggledChanged += async (s, e) =>
                {
                    await StandardSettingsHelper.ChangeChannelVisibility(s as RemoteSettings, BLEDevice.BLEDeviceStruct, true);
                };

                ItemList.Add(channelVisibility);
            }
        }

        private void AddCombinedChannelNames()
        {
            // ChannelSettings must hold at least one entry, since First throws on an empty
            // sequence.
            ItemList.Add(StandardSettingsHelper.CreateChannel_FriendlyName(BLEDevice.BLEDeviceStruct.BT_DeviceSettings.ChannelSettings.First(), true));
        }

        private void AddFriendlyNameItem()
        {
            ItemList.Add(StandardSettingsHelper.CreateFriendlyName(BLEDevice.BLEDeviceStruct.BT_DeviceSettings.friendlyName));
        }

        private async System.Threading.Tasks.Task AddTechnicalNameItem()
        {
            // The fetched name is kept raw on the device; only the item shows the copy passed
            // through RemoteUnwantedElements.
            BLEDevice.BLEDeviceTechnicalName = await StandardSettingsHelper.GetTechnicalNameAsync(BLEDevice);
            ItemList.Add(StandardSettingsHelper.CreateTechnicalName(HelperClass<string>.RemoveUnwantedElements(BLEDevice.BLEDeviceTechnicalName)));
        }

        private async void AddPinCodeItem()
        {
            string PinCode = BLEDevice.BLEDeviceStruct.BT_DeviceSettings.PinCode;
            // With no PIN in the device settings, the stored device record whose MacAdress equals
            // this device's is used; if none matches, the item gets the empty or null value.
            if (string.IsNullOrEmpty(PinCode))
            {
                var result = await Models.BTDatabase.BT_Device_db.Read_BTDevices_db();
                var foundDevice = result.ToList().Find((mac) => { return mac.MacAdress.Equals(BLEDevice.MacAdress); });
                if (foundDevice != null)
                {
                    PinCode = foundDevice.PinCode;
                }
            }
            ItemList.Add(StandardSettingsHelper.CreatePinCode(PinCode));
        }
    }
}
