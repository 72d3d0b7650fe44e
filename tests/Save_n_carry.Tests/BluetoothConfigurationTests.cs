using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BTDatabase;
using TimeSwitchSim;
using Xunit;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.Tests
{
    // Job 13: Bluetooth scan, connect and first configuration. The configuration that is remembered after a restart is
    // BTRemoteTests' path; here the refusal of a wrong PIN and the scan's filter.
    public class BluetoothConfigurationTests
    {
        /// <summary>
        /// Two switches of a device file are listed; a wrong PIN is asked again twice (2/3, 3/3), then the configuration
        /// ends and nothing is remembered.
        /// </summary>
        [Fact]
        public void Scan_ListsTheDeviceFilesSwitches_AndAWrongPinIsRefusedThreeTimes()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            string devices = Path.Combine(home, "switches.txt");
            File.WriteAllText(devices, "EA36RC0012 C0:FF:EE:00:16:01 type=4 htype=2 pin=1234\nEA36SC0007 C0:FF:EE:00:16:02 type=4 htype=1 pin=4321\n");
            try
            {
                string screen = PhoneScript.Run(home, $"ble load {devices}\nwait 2\nmenu\ntap {{Remote control}}\nwait 1\ntap {{plus_icon.png}}\n"
                    + "await EA36SC0007\ntap {EA36RC0012}\nawait Pincode\ntype {Entry} 9999\ntap {Save}\nawait 2/3\ntap {Save}\nawait 3/3\ntap {Save}\nwait 2");

                string last = screen.Substring(screen.LastIndexOf("--- screen"));
                Assert.Contains("BT_RemotePage", last);
                Assert.DoesNotContain("My devices:", last);
            }
            finally
            {
                foreach (Peripheral peripheral in CrossBleAdapter.Peripherals)
                    CrossBleAdapter.Peripherals.Remove(peripheral);
            }
        }

        class ForeignCompanySwitch : TimeSwitch
        {
            public ForeignCompanySwitch() : base("EA36SC0009", "C0:FF:EE:00:16:09") { }

            public override byte[] ManufacturerData => new byte[] { 0x4C, 0x00, 0, 4, 0, 0, 1, 0 };
        }

        // Only company 1586's switches of the app's makers are listed: another company's or another OEM's device
        // decodes to no device.
        [Fact]
        public void FilterScanResults_LeavesOutForeignCompaniesAndOEMs()
        {
            var switches = new Peripheral[] { new TimeSwitch("EA36SC0007", "C0:FF:EE:00:16:02") { DeviceType = 4, HybridDeviceType = 1 },
                new ForeignCompanySwitch(), new TimeSwitch("EA36SC0008", "C0:FF:EE:00:16:08") { OemId = (byte)E_OEM_ID.en_OEM_Hama, DeviceType = 4, HybridDeviceType = 1 } };
            foreach (Peripheral peripheral in switches)
                CrossBleAdapter.Peripherals.Add(peripheral);
            try
            {
                var found = new Dictionary<string, BLEDeviceStruct>();
                foreach (IScanResult result in CrossBleAdapter.Current.Scan().Take(3).ToList().Wait())
                    found[result.AdvertisementData.LocalName] = CoreBLE.FilterScanResults(result, new List<BT_Device_db.bt_device_table>());

                Assert.Equal("EA36SC0007", found["EA36SC0007"].DeviceName);
                Assert.NotNull(found["EA36SC0007"].BLEDevice);
                Assert.Null(found["EA36SC0009"].BLEDevice);
                Assert.Null(found["EA36SC0008"].BLEDevice);
            }
            finally
            {
                foreach (Peripheral peripheral in switches)
                    CrossBleAdapter.Peripherals.Remove(peripheral);
            }
        }
    }
}
