// Written for this repo (the class was missing): small helpers of the Bluetooth code; T only groups them by what
// they give (HelperClass<string>.X gives a string ...).
using Plugin.BLE_ProductDefines;
using Plugin.Clocks;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace Save_n_carry.Models.BluetoothLE
{
    public static class HelperClass<T>
    {
        #region Device names
        /// <summary>
        /// The device's technical (Bluetooth) name is the clock name followed by the 4 digit device number,
        /// e.g. "EA36RC0012" gives ("EA36RC", "0012").
        /// </summary>
        public static (string ClockName, string ClockNumber) GetClockNameAndClockNumber(BLEDeviceStruct Device)
        {
            string TechnicalName = RemoveUnwantedElements(Device.BLEDevice?.Name ?? string.Empty);
            if (TechnicalName.Length < 4)
            {
                return (TechnicalName, "0000");
            }
            return (TechnicalName.Substring(0, TechnicalName.Length - 4), TechnicalName.Substring(TechnicalName.Length - 4));
        }

        /// <summary>
        /// Drops what a name read from the device may carry besides its text (the zero padding and other control
        /// characters, surrounding blanks).
        /// </summary>
        public static string RemoveUnwantedElements(string Name)
        {
            return new string(Name.Where(c => !char.IsControl(c)).ToArray()).Trim();
        }

        public static string ByteArrayToStringForDebugger(byte[] Data)
        {
            return BitConverter.ToString(Data).Replace("-", " ");
        }
        #endregion

        #region Clock of a device
        /// <summary>
        /// The clock of the app's catalogue that the scanned device is; clockName is null when there is none.
        /// </summary>
        public static (string clockName, ClockFunctions.en_ClockfunctionType clockFunctionType) ConvertBLEDeviceStructToClock(BLEDeviceStruct Device)
        {
            IClockSettings Clock = Project.Clocks.AvailableClocks.FirstOrDefault(x => IsClockOfDevice(x, Device, true));
            if (Clock == null)
            {
                return (null, default(ClockFunctions.en_ClockfunctionType));
            }
            return (Clock.ClockName, Clock.clockFunctions.ClockFunctionType);
        }

        /// <summary>
        /// A hybrid device is told by its hardware (Device_ID) and, when WithHybridType, by the role it is configured
        /// for; any other device by its clock type and id. A climate device advertises no clock type (-1, as the climate
        /// project's scan filter has it): its role alone tells it.
        /// </summary>
        private static bool IsClockOfDevice(IClockSettings Clock, BLEDeviceStruct Device, bool WithHybridType)
        {
            TransferTechnology Transfer = Clock.transferTechnology;
            if (Device.DeviceType == (int)BLEProductDefines.en_DeviceType.Hybrid_Device)
            {
                return Transfer.OEM_ClockType == BLEProductDefines.en_Clock_type.Hybrid
                    && Transfer.OEM_ClockID == Device.Device_ID
                    && (!WithHybridType || ((int)Transfer.OEM_Hybrid_DeviceType == Device.Hybrid_DeviceType_ID && (Device.Hybrid_ClockType == -1 || Transfer.OEM_Hybrid_ClockType == Device.Hybrid_ClockType)));
            }
            return (int)Transfer.OEM_ClockType == Device.DeviceType && Transfer.OEM_ClockID == Device.Device_ID;
        }

        /// <summary>
        /// Whether the scanned device can be used as a remote, whatever role it is configured for.
        /// </summary>
        public static bool CheckIfIsRemoteAvailableForScanResult(BLEDeviceStruct Device)
        {
            return Project.Clocks.AvailableClocks.Any(x => x.clockFunctions.IsRemoteAvailable && IsClockOfDevice(x, Device, false));
        }

        /// <summary>
        /// Whether any clock of the app's catalogue can be used as a remote.
        /// </summary>
        public static bool CheckIfRemoteIsAvailableForClockList()
        {
            return Project.Clocks.AvailableClocks.Any(x => x.clockFunctions.IsRemoteAvailable);
        }

        /// <summary>
        /// The hybrid clocks take a larger MTU (247) than the default.
        /// </summary>
        public static bool CheckIfMTUChangeSupported(UserProject project)
        {
            return project.ClockSettings.transferTechnology.OEM_ClockType == BLEProductDefines.en_Clock_type.Hybrid;
        }
        #endregion

        #region Transfer data
        /// <summary>
        /// Whether switching times use a cycle, and the cycles used (0 to 3 for cycle 1 to 4).
        /// </summary>
        public static (bool, List<int>) CheckIfSWTListUsesZyklus(SWTListClass SWTList)
        {
            List<SchaltfunktionClass.en_UsedSchaltfunktion> Cycles = new List<SchaltfunktionClass.en_UsedSchaltfunktion>()
            {
                SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_1,
                SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_2,
                SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_3,
                SchaltfunktionClass.en_UsedSchaltfunktion.SWT_Zyklus_4
            };
            List<int> UsedCycles = SWTList.Select(swt => Cycles.IndexOf(swt.Schaltfunktion)).Where(index => index >= 0).Distinct().OrderBy(index => index).ToList();
            return (UsedCycles.Count > 0, UsedCycles);
        }

        /// <summary>
        /// The settings of an external input as the device takes them after the channel byte: mode, function,
        /// retrigger, timer time (4 bytes), number of the switching program to activate, stairway off warning.
        /// BLEDevice.ReadExtInputConfigurationAsync reads the same layout.
        /// </summary>
        public static List<byte> GetExtInputDataForUARTWrite(ExtInputChannel ExtInput)
        {
            List<byte> Data = new List<byte>()
            {
                (byte)ExtInput.ExternalInputMode,
                (byte)ExtInput.ExternalInputFunction,
                (byte)ExtInput.ReTrigger
            };
            Data.AddRange(BitConverter.GetBytes(ExtInput.TimerTime));
            Data.Add((byte)ExtInput.SP_Activation_Number);
            Data.Add(Convert.ToByte(ExtInput.StairwayOffWarning));
            return Data;
        }

        /// <summary>
        /// A float as 4 bytes, low byte first.
        /// </summary>
        public static List<byte> DecodeFloatToListOfByte(float Value)
        {
            return BitConverter.GetBytes(Value).ToList();
        }

        /// <summary>
        /// 4 bytes to a float, low byte first unless IsBigEndian.
        /// </summary>
        public static float DecodeByteToFloat(List<byte> Data, bool IsBigEndian)
        {
            byte[] Bytes = Data.Take(4).ToArray();
            if (IsBigEndian)
            {
                Array.Reverse(Bytes);
            }
            return BitConverter.ToSingle(Bytes, 0);
        }
        #endregion

        #region Firmware files
        /// <summary>
        /// The start of the names of the firmware packages for a device, e.g. "P1_B1_N1" (OEM, clock type, device id)
        /// for "P1_B1_N1_Rev_0002_dfu_package.zip"; null for a device id not decoded.
        /// </summary>
        public static string ConvertBLEDefinesStructToDFUPackageName(BLEProductDefines.en_oem_id OEM_ID, BLEProductDefines.en_Clock_type ClockType, int Device_ID)
        {
            if (Device_ID < 0)
            {
                return null;
            }
            return $"P{(int)OEM_ID}_B{(int)ClockType}_N{Device_ID}";
        }

        /// <summary>
        /// Unpacks a firmware package into the folder, after deleting what an earlier package left there.
        /// </summary>
        public static async Task<bool> ExtractZipFileToFolderAndDeleteOldFiles(string ZipFilePath, string Folder)
        {
            if (!DeleteOldDFUFiles(Folder))
            {
                return false;
            }
            return await Task.Run(() =>
            {
                try
                {
                    using (ZipArchive Archive = ZipFile.OpenRead(ZipFilePath))
                    {
                        foreach (ZipArchiveEntry Entry in Archive.Entries)
                        {
                            Entry.ExtractToFile(Path.Combine(Folder, Entry.Name), true);
                        }
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Deletes the unpacked firmware files (everything but the packages and their .sha256 files).
        /// </summary>
        public static bool DeleteOldDFUFiles(string Folder)
        {
            try
            {
                foreach (string File in Directory.GetFiles(Folder).Where(x => !x.EndsWith(".zip") && !x.EndsWith(".sha256")))
                {
                    System.IO.File.Delete(File);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
