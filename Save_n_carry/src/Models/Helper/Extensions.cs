/*
 * Extension methods used in device setup. They check a device's clock type, let the user pick a
 * hybrid device and clock type and write it to the device, run the configuration page and store
 * its result in the device database, and load a stored entry by MAC address. They also read an
 * error code from a UART response and show a PIN entry page with three attempts.
 */
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BluetoothLE.RemoteGroup;
using System;
using System.Threading.Tasks;
using static Save_n_carry.Models.BluetoothLE.BLEDevice;
using static Save_n_carry.Models.BluetoothLE.BTKonfiguration;
using static Save_n_carry.Models.BTDatabase.BT_Device_db;
using System.Linq;
using Plugin.BLE_ProductDefines;
using static Plugin.BLE_ProductDefines.BLEProductDefines;
using System.Collections.Generic;
using Save_n_carry.ViewModels.MasterDetailPages;
using static Plugin.Clocks.ClockFunctions;



namespace Save_n_carry.Models.Helper
{
    public static class Extensions
    {
        public static bool CheckForClockType(this BLEDeviceStruct bLEDeviceStruct, en_Clock_type Type)
        {
            // True only when the stored DeviceType equals the enum's numeric value.
            if (bLEDeviceStruct.DeviceType == (int)Type)
                return true;
            else
                return false;
        }

        public static async Task<bool> SetNewUserChoosenDeviceType(this BLEDeviceStruct bleDeviceStruct, BLEDevice BLEDevice)
        {
            var Item = await GetUserChoiceOfHybridKonfig(bleDeviceStruct);

            // A null choice means the user made no selection; the method returns false without
            // writing to the device.
            if (Item == null) return false;
            // The chosen item packs two values into one int: the high byte is the device type ID
            // and the low byte the clock type. For example, 0x0312 gives device type 3 and clock
            // type 0x12.
            bleDeviceStruct.Hybrid_DeviceType_ID = ((int)Item.ObjectOfItem & 0xFF00) >> 8;
            bleDeviceStruct.Hybrid_ClockType = (int)Item.ObjectOfItem & 0x00FF;

            // Sends the decoded pair to the device; the method's result is the success flag the
            // device call reports.
            var result = await BLEDevice?.CreateAndSetDeviceType(bleDeviceStruct.Device_ID, bleDeviceStruct.Hybrid_DeviceType_ID, (byte)bleDeviceStruct.Hybrid_ClockType);
            return result.IsSuccessful;
        }

        public static async Task<bool> CreateAndUpdateDatabaseForDevice(this BTRemoteDeviceViewModel model, BLEDeviceStruct BLEDeviceStruct, int Channels, (string clockname, string clocknumber) ClockNameAndNumber, bool IsDeviceAlreadyUnlocked = false)
        {

            // The struct and the database are updated only when the configuration page reports
            // allDone. Otherwise nothing is stored, and false is returned.
            var ConfigResult = await model.ConfigPage(Channels, IsDeviceAlreadyUnlocked, ClockNameAndNumber);
            if (ConfigResult.allDone)
            {
                BLEDeviceStruct.BT_DeviceSettings = ConfigResult.Current_Device;
                await UpdateDatabaseForDevice(ConfigResult.Current_Device);
            }
            return ConfigResult.allDone;
        }

        public static async Task UpdateDatabaseForDevice(this bt_device_table BT_DeviceSettings)
        {
            await BTKonfiguration.UpdateDeviceInDataBase(BT_DeviceSettings);
        }

        public static async Task<bt_device_table> GetUpdatedDatabaseForDevice(this BLEDeviceStruct BLEDeviceStruct)
        {
            {
                // Loads all known devices and returns the first whose MAC address matches. First
                // throws InvalidOperationException when none matches.
                return ((await BTKonfiguration.LoadKnownDevices()).
                    Where((device) => { return device.MacAdress.Equals(BLEDeviceStruct.MacAdress); }).
                    Select(entry => entry)).First();
            }
        }
        /// <summary>
        /// Codes read from UART responses: 0x00–0x0A are general results, 0x2xx concern the CRC
        /// check and 0x5xx the Bluetooth command layer.
        /// </summary>
        public enum UARTErrorCodes
        {
            SUCCESS = 0,
            BUSY = 0x01,
            INVALID_PARAM = 0x02,
            INVALID_STATE = 0x03,
            INVALID_LENGTH = 0x04,
            INVALID_DATA = 0x05,
            TIMEOUT = 0x06,
            NOTFOUND = 0x07,
            NO_MEMORY = 0x08,
            FAILED = 0x09,
            NOT_SUPPORTED = 0x0A,
            CRC_SUCCESS = 0x200,
            CRC_MISMATCH = 0x201,
            BT_SUCCESS = 0x500,
            BT_UNKNOWN_TARGET = 0x501,
            BT_UNKNOWN_CMD = 0x502,
            BT_UNKNOWN_POSTCMD = 0x503,
            BT_NO_PERMISSION = 0x504

        }

        public static UARTErrorCodes CheckForErrorCode(this UARTResponseClass UART)
        {
            UARTErrorCodes ReturnValue = UARTErrorCodes.SUCCESS;

            // Only a response whose first byte is 0x45 carries an error code, taken from the next
            // two bytes. BitConverter reads them in machine byte order; on little-endian hardware,
            // bytes 45 01 02 give 0x0201, CRC_MISMATCH. Any other first byte gives SUCCESS, and an
            // empty response throws from ElementAt.
            if (UART.UARTResponse.ElementAt(0) == 0x45)
                ReturnValue = (UARTErrorCodes)BitConverter.ToInt16(UART.UARTResponse.Skip(1).Take(2).ToArray(), 0);

            return ReturnValue;
        }

        public static async Task<(bool success, string pin)> ShowPinCodePage(this BLEDevice BLEDevice)
        {
            // One page is built per attempt, each labelled "i/3", so the configuration flow offers
            // up to three PIN entries.
            int retrycounter = 3;
            List<BTKonfigurations> Pages = new List<BTKonfigurations>();

            for (int i = 1; i <= retrycounter; i++)
            {
                Pages.Add(new BTKonfigurations()
                {
                    ConfigPage = Models.BluetoothLE.BTKonfiguration.en_BTKonfigurations.en_PINCODE,
                    EntryHeadline = AppLanguages.AppResources.Localization.PinCode ?? "",
                    EntryRetryLabel = $"{AppLanguages.AppResources.Localization.Versuch}: {i}/{retrycounter}",
                    IsEntryReTryVisible = true
                });
            }


            var ConfigResult = await ShowConfigurationPage(Pages, BLEDevice.BLEDeviceStruct, BLEDevice, false);
            // Returns whether the flow finished, together with the PIN taken from the resulting
            // configuration.
            return (ConfigResult.ConfigFinished, ConfigResult.deviceKonfiguration.PinCode);

        }


    }



}
