/*
 * Connects the project view to a Bluetooth LE clock and reads it. InitDevicesWithPinCode unlocks
 * the device, and ReadDevice then reads either the full device data or only its time. After a full
 * read, DFUTask may run a firmware update, which can disconnect, rescan and reconnect the device.
 * The methods share view-model state: project, BLE, UhrenName, ReadProjectFinished and the popup
 * and cancellation token sources. OnBackButtonPressed uses IsBLEActive and
 * IsUserChoicePopAlreadyOpen to decide whether to consume a back press and to close an open popup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Views;
using Xamarin.Forms;
using Save_n_carry.Models.Project;
using System;
using static Save_n_carry.Models.DisplayActionModel.DisplayActionDefines;
using Save_n_carry.Models.Converter;
using Plugin.Clocks;
using Save_n_carry.Models.BTDatabase;
using Plugin.FileSystem.Abstractions;
using Plugin.FileSystem;
using Save_n_carry.Models.DisplayActionModel;
using AppLanguages.AppResources.RC_Localization;
using Plugin.Geolocator;
using Plugin.BluetoothLE;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// An unknown device first goes through the pin code, device number and device name
        /// configuration dialog. A known device goes straight to the unlock step. Every unlock or
        /// pin failure sends the user back to the start page, apart from the early return below.
        /// </summary>
        async Task InitDevicesWithPinCode(BLEDeviceStruct DeviceToConnectTo, bool ReadDeviceAtStart)
        {
            if (!DeviceToConnectTo.IsDeviceKnown)
            {
                // If this read fails, the method returns with no alert and no navigation. On
                // success, its ResultObject is cast to bool and passed to CreateNewConfiguration.
                var success = await BLE.ReadUnlockViaPinCodeAsync();
                if (!success.IsSuccessful)
                    return;

                (string ClockName, string ClockNumber) = HelperClass<string>.GetClockNameAndClockNumber(DeviceToConnectTo);


                (bool IsPinCorrect, BT_Device_db.bt_device_table BT_Device_PinCode) result = await BTKonfiguration.CreateNewConfiguration(
                             new List<BTKonfiguration.BTKonfigurations>()
                             { new BTKonfiguration.BTKonfigurations(){ConfigPage = BTKonfiguration.en_BTKonfigurations.en_PINCODE  , EntryHeadline = AppLanguages.AppResources.Localization.PinCode ?? "" },
                               new BTKonfiguration.BTKonfigurations(){ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENUMBER,EntryPreFix = ClockName,EntryValue = ClockNumber },
                               new BTKonfiguration.BTKonfigurations(){ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENAME , EntryHeadline = AppLanguages.AppResources.Localization.Gerätename ?? ""}},
                             DeviceToConnectTo,
                             BLE,(bool)success.ResultObject,project.ClockSettings.Channels, true, true);


                // The alert appears only when no pin code came back. A wrong pin with a returned
                // code still goes back to the start page, but without an alert.
                if (!result.IsPinCorrect)
                {
                    if (result.BT_Device_PinCode.PinCode == null)
                        await DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Notifications.Localization.PinCode_User_Error_Headline, AppLanguages.AppResources.Notifications.Localization.PinCode_User_Error_Descr, false, default(CancellationToken));
                    GoBackToStartPage();
                    return;
                }
                else
                {
                    // The returned settings are stored on the device struct, so the PinCode read
                    // below comes from them and the device counts as known from now on.
                    DeviceToConnectTo.BT_DeviceSettings = result.BT_Device_PinCode;
                    DeviceToConnectTo.IsDeviceKnown = result.IsPinCorrect;
                }
            }

            string PinCode = DeviceToConnectTo.BT_DeviceSettings.PinCode;


            // ReadDevice runs only after the device has been unlocked successfully.
            if (!await BLE.UnlockDeviceWithPinCode(PinCode, 3))
            {
                await DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Notifications.Localization.PinCode_User_Error_Headline, AppLanguages.AppResources.Notifications.Localization.PinCode_User_Error_Descr, false, default(CancellationToken));
                GoBackToStartPage();
            }
            else
            {
                await ReadDevice(ReadDeviceAtStart, DeviceToConnectTo);
            }
        }


        /// <summary>
        /// Returns true only when ReadTask succeeded and, for a local project, DFUTask did not
        /// fail. A start that reads only the time always returns false.
        /// </summary>
        async Task<bool> ReadDevice(bool ReadDeviceAtStart, BLEDeviceStruct DeviceToConnectTo)
        {
            bool result = false; // success fail result

            // The MTU size is queried here, but its return value is not used.
            BLE?.GetCurrentMTUSize();


            // When a new device type is forced, it is written before any read, and its outcome
            // does not change what follows.
            if (DeviceToConnectTo.ForceNewDeviceType)
            {
                bool res = (await BLE?.CreateAndSetDeviceType(DeviceToConnectTo.Device_ID, DeviceToConnectTo.Hybrid_DeviceType_ID, Convert.ToByte(DeviceToConnectTo.Hybrid_ClockType))).IsSuccessful;

            }

            bool IsReadSuccessfull = false;
            if (ReadDeviceAtStart)
            {
                IsReadSuccessfull = await ReadTask();
            }
            else
                await ReadTimeFromDeviceAndSetUI();

            // Because of short-circuiting, DFUTask runs only after a successful full read on a
            // non-remote project. Its failure returns false before the name is set and before
            // ReadProjectFinished is set.
            if (IsReadSuccessfull && !IsRemoteProject && !await DFUTask(DeviceToConnectTo))
                return false;

            result |= IsReadSuccessfull;


            // Without device settings, the method returns before the display name is set and
            // before ReadProjectFinished is set.
            if (DeviceToConnectTo.BT_DeviceSettings == null)
                return result;

            // The friendly name wins, and the advertised DeviceName is used only when it is null.
            // For example, with friendlyName "Kitchen" the label becomes the Connected text
            // followed by ": Kitchen".
            if (DeviceToConnectTo.BT_DeviceSettings.friendlyName == null)
            {
                project.BLEDeviceName = DeviceToConnectTo.DeviceName;
                UhrenName = AppLanguages.AppResources.Localization.Connected + ": " + project.BLEDeviceName;
            }
            else
            {
                project.BLEDeviceName = DeviceToConnectTo.BT_DeviceSettings.friendlyName;
                UhrenName = AppLanguages.AppResources.Localization.Connected + ": " + project.BLEDeviceName;
            }

            // This flag is set only on paths that reach this line.
            ReadProjectFinished = true;

            return result;
        }

        /// <summary>
        /// Updates the operation-mode symbols only when the read succeeds, and reports whether it
        /// did.
        /// </summary>
        async Task<bool> ReadOperationModeAfterConnect()
        {
            BLEDevice.UARTResponseClass result = await BLE?.ReadOperationModeAsync();
            if (result.IsSuccessful)
                ChangeOperationModeSymbols(((OperationModeClass.OperationModes)result.ResultObject));

            return result.IsSuccessful;
        }


        /// <summary>
        /// False when the device is not found or not connected again after its update.
        /// </summary>
        async Task<bool> DFUTask(BLEDeviceStruct DeviceToConnectTo)
        {
            // A cancelled connection counts as success, so callers do not treat it as a failed
            // update.
            if (CancelAsyncConnectionToken.Token.IsCancellationRequested) return true;
            // A software revision of 0 skips the update check entirely.
            if (BLE?.SoftwareRevision != 0)
            {
                if (BLE?.IsDFUAvailable ?? false)
                {
                    // IsUserChoicePopAlreadyOpen stays true while PerformDFUCheck shows its
                    // choice. During that time, OnBackButtonPressed can cancel ClosePopUpPageToken
                    // and close the popup.
                    ReadDeviceAtStart = false;
                    IsUserChoicePopAlreadyOpen = true;
                    int DevID = BLEDeviceToConnectTo.Device_ID;
                    // When the hardware revision characteristic exists and the stored ID is 0, ID
                    // 1 is passed instead. For example, Device_ID 0 gives DevID 1.
                    if (BLE.HardwareRevisionCharacteristic is object && BLEDeviceToConnectTo.Device_ID == 0)
                        DevID = BLEDeviceToConnectTo.Device_ID + 1;
                    bool updateclock = await BLE?.PerformDFUCheck(project, ClosePopUpPageToken.Token, DevID);
                    IsUserChoicePopAlreadyOpen = false;

                    // After an update on a local project, the old connection is torn down and the
                    // device is found again by a filtered scan, because the link does not carry
                    // over the update.
                    if (updateclock && !IsRemoteProject)
                    {
                        // disconnect and scan
                        CoreBLE.StopScan();
                        project.BLEDeviceName = AppLanguages.AppResources.Localization.Disconnected;
                        UhrenName = project.BLEDeviceName ?? "";
                        await DisconnectBLEDevice();
                        BLE?.Dispose();

                        DeviceToConnectTo = await ScanForBLEDevicesWithFilter();
                        // If the scan finds no device, or reconnecting fails, the method returns
                        // false and ReadDevice stops.
                        if (DeviceToConnectTo.BLEDevice is null) return false;
                        if (!await ConnectToBLEDeviceAndSubscribeAsync(DeviceToConnectTo))
                        { return false; }
                        else
                        {
                            // An unconfigured device gets the OEM type settings from the project.
                            // On success, asterisks are removed from the name, so "Clock*" becomes
                            // "Clock".
                            if (DeviceToConnectTo.IsUnconfigurated)
                            {
                                var result = (await BLE?.CreateAndSetDeviceType(project.ClockSettings.transferTechnology.OEM_ClockID, (int)project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType, Convert.ToByte(project.ClockSettings.transferTechnology.OEM_Hybrid_ClockType)))
                                    .IsSuccessful;
                                if (result)
                                {
                                    project.BLEDeviceName = project.BLEDeviceName.Replace("*", string.Empty);
                                    UhrenName = AppLanguages.AppResources.Localization.Connected + ": " + project.BLEDeviceName;
                                }

                            }
                        }

                        // Scanning is stopped before the operation mode and time are read from the
                        // reconnected device.
                        CoreBLE.StopPeriodicScan();
                        CoreBLE.StopScan();
                        await ReadOperationModeAfterConnect();
                        await ReadTimeFromDeviceAndSetUI();
                    }
                    else if (updateclock && IsRemoteProject)
                    {
                        // IsBLEActive is cleared before OnBackButtonPressed is called, because
                        // that method returns at its first check while the flag is true.
                        IsBLEActive = false;
                        CoreBLE.StopScan();
                        project.BLEDeviceName = AppLanguages.AppResources.Localization.Disconnected;
                        UhrenName = project.BLEDeviceName ?? "";
                        await DisconnectBLEDevice();
                        BLE?.Dispose();
                        OnBackButtonPressed();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only clocks without a display are read here. On success, the time display is updated.
        /// </summary>
        async Task ReadTimeFromDeviceAndSetUI()
        {
            if (!project.ClockSettings.clockOptions.DisplayAvailabe)
            {
                var result = await BLE?.ReadDateTimeAsync();
                if (result.IsSuccessful)
                {
                    ChangeDeviceTimeDateTimer(result);
                }
                else
                {
                    // Only the invalid date-time error prompts the user, and any other error code
                    // is ignored.
                    var ErrorCode = BLE?.CheckErrorCode(result.UARTResponse);
                    if (ErrorCode == BLE_Commands.BLE_UART_Commands.en_ErrorCodes.InvalidDateTime)
                    {
                        var dAction = await DisplayActionModel.CreateAlertPopUpPageAsync(Localization.Time_Invalid ?? "", Localization.Time_Invalid_Description + "\n" + Localization.Time_Invalid_SetNewTime, true, default(CancellationToken));
                        switch (dAction.en_PopUpResult)
                        {
                            // Save writes the time to the device and updates the display only if
                            // the write succeeds. Every other choice returns without changes.
                            case DisplayActionEnum.SAVE_CLICKED:
                                result = await BLE?.WriteTimeDateAsync();
                                if (result.IsSuccessful)
                                    ChangeDeviceTimeDateTimer(result);
                                break;
                            case DisplayActionEnum.CANCEL_CLICKED:
                            case DisplayActionEnum.BACK_CLICKED:
                            case DisplayActionEnum.NOT_DEFINED:
                             default:
                                return;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the connection was cancelled. Otherwise it connects and subscribes
        /// only if the status is not Connected, and if so returns the result of that attempt.
        /// </summary>
        async Task<bool> ConnectTask(BLEDeviceStruct DeviceToConnectTo)
        {
            if (CancelAsyncConnectionToken.Token.IsCancellationRequested) return false;
            bool connect = DeviceToConnectTo.BLEDevice.IsConnected();
            if (DeviceToConnectTo.BLEDevice?.Status != Plugin.BluetoothLE.ConnectionStatus.Connected)
            {
                connect = await ConnectToBLEDeviceAndSubscribeAsync(DeviceToConnectTo);
            }
            return connect;
        }

        /// <summary>
        /// Returns true when the back press is consumed: while BLE work is active, or while a
        /// user-choice popup is open. In the popup case, the token that popup waits on is
        /// cancelled.
        /// </summary>
        public bool OnBackButtonPressed()
        {
            if (IsBLEActive) return true;
            if (IsUserChoicePopAlreadyOpen)
            {
                ClosePopUpPageToken.Cancel();
                ClosePopUpPageToken.Dispose();
                // A cancelled source cannot be reset, so a fresh one is created for later popups.
                ClosePopUpPageToken = new CancellationTokenSource();
                return true;
            }
            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this without
        /// an argument.
        /// </summary>
        void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only sets the disposed flag, once. Later calls do nothing.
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

        /// <summary>
        /// Builds the byte array for the device from the current project through the converter.
        /// </summary>
        byte[] doc() =>
            TranscieveConverter.CreateDataArrayFromProject(project);

    }
}
