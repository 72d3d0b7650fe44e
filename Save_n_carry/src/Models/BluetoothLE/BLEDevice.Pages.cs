// Written for this repo (the class was missing): the parts of BLEDevice that show the app's pages (connecting popup,
// PIN entry, firmware update question).
using Plugin.BluetoothLE;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.BluetoothLE;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Save_n_carry.Models.BluetoothLE
{
    public partial class BLEDevice
    {
        /// <summary>
        /// Connects while the connecting popup shows; IsSuccessful once connected, IsCanceled when the token or the
        /// popup cancelled, neither when the ConnectionTimeoutTimer ran down.
        /// </summary>
        public async Task<UARTResponseClass> ConnectToDeviceAndSubscribeAsyncWithPopUp(CancellationTokenSource CancelSource)
        {
            TaskCompletionSource<UARTResponseClass> ConnectResult = new TaskCompletionSource<UARTResponseClass>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler Connected = (s, e) =>
            {
                if ((ConnectionStatus)s == ConnectionStatus.Connected)
                {
                    ConnectResult.TrySetResult(new UARTResponseClass() { IsSuccessful = true });
                }
            };
            EventHandler TimedOut = (s, e) => ConnectResult.TrySetResult(new UARTResponseClass());
            EventHandler Canceled = (s, e) => ConnectResult.TrySetResult(new UARTResponseClass() { IsCanceled = true });
            CancellationToken Token = CancelSource?.Token ?? CancellationToken.None;

            using (ConnectingPage PopUp = new ConnectingPage())
            using (Token.Register(() => Canceled(null, EventArgs.Empty)))
            {
                ConnectionStateChanged += Connected;
                ConnectionTimeoutTimer.TimerElapsedEvent += TimedOut;
                PopUp.CancelConnection += Canceled;
                PopUp.OpenPage();

                ConnectToDeviceAndSubscribe(false, false);
                UARTResponseClass Result = await ConnectResult.Task;

                ConnectionStateChanged -= Connected;
                ConnectionTimeoutTimer.TimerElapsedEvent -= TimedOut;
                PopUp.ClosePage();
                if (Result.IsCanceled)
                {
                    ConnectionTimeoutTimer.Stop();
                    myBLEDevice.CancelConnection();
                }
                return Result;
            }
        }

        /// <summary>
        /// Unlocks the device with the stored PIN (sent up to Tries times while the device does not answer). When the
        /// device refuses it, the user enters the PIN (Extensions.ShowPinCodePage); an accepted one is stored.
        /// </summary>
        public async Task<bool> UnlockDeviceWithPinCode(string PinCode, int Tries)
        {
            UARTResponseClass Result = new UARTResponseClass();
            for (int Try = 0; Try < Tries && !Result.IsSuccessful && Result.UARTResponse.Count == 0; Try++)
            {
                Result = await WriteUnlockViaPinCodeAsync(PinCode);
            }
            if (Result.IsSuccessful)
            {
                return true;
            }

            (bool success, string pin) UserPinCode = await this.ShowPinCodePage();
            if (!UserPinCode.success)
            {
                return false;
            }
            BLEDeviceStruct.BT_DeviceSettings.PinCode = UserPinCode.pin;
            await BTKonfiguration.UpdateDeviceInDataBase(BLEDeviceStruct.BT_DeviceSettings);
            return true;
        }

        /// <summary>
        /// When the app keeps a newer firmware package for the device (DeviceID: the id its packages are named with),
        /// asks the user and updates the device; true when the device was updated.
        /// </summary>
        public async Task<bool> PerformDFUCheck(UserProject Project, CancellationToken Token, int DeviceID)
        {
            DFU_Service Service = new DFU_Service();
            var StorageRevision = await Service.CheckRevisionOnStorage(Project.ClockSettings.transferTechnology.OEM_ID, Project.ClockSettings.transferTechnology.OEM_ClockType, DeviceID, SoftwareRevision);
            if (StorageRevision.FoundRevision == -1 || !Service.CheckIfAllowUpdate(StorageRevision.FoundRevision, SoftwareRevision))
            {
                return false;
            }

            var UserChoice = await DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Localization.Update ?? "",
                $"{AppLanguages.AppResources.DFU.Localization.Current_Version} {SoftwareRevision}\n" +
                $"{AppLanguages.AppResources.DFU.Localization.New_Version} {StorageRevision.FoundRevision}",
                true, Token);
            if (UserChoice.en_PopUpResult != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                return false;
            }

            if (!await HelperClass<bool>.ExtractZipFileToFolderAndDeleteOldFiles(StorageRevision.RevisionZipFileName, DFU_Path))
            {
                return false;
            }
            bool IsUpdated = await Service.PerformDFUWithConnectedDevice(this);
            HelperClass<bool>.DeleteOldDFUFiles(DFU_Path);
            return IsUpdated;
        }
    }
}
