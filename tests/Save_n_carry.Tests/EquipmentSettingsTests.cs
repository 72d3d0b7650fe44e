using System;
using System.IO;
using System.Linq;
using System.Text;
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using TimeSwitchSim;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 17: the accessory (equipment) settings of a device, opened from the climate remote's sensor button. The
    // simulated sensor is found on the switch; its device number, sun protection threshold and switch, temperature and
    // humidity offsets are written to it and read back when the page opens again.
    public class EquipmentSettingsTests
    {
        [Fact]
        public void EquipmentSettings_ShowTheSensor_AndItsChangedSettingsAreReadBack()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            var thermostat = new TimeSwitch("EA46TS0003", "C0:FF:EE:00:17:01") { DeviceType = 4, DeviceId = 1, HybridDeviceType = 4, PinCode = "1111" };
            thermostat.AddSensor(0, "LS30-0042");
            CrossBleAdapter.Peripherals.Add(thermostat);
            try
            {
                string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Remote control}\nwait 1\n"
                    + "tap {plus_icon.png}\nwait 2\ntap 4\nwait 3\ntype 3 1111\ntap 6\nwait 1\ntap 7\nwait 1\ntype 3 Living room\ntap 6\nwait 2\n"
                    + "tap {Connect sensor}\nwait 3\n"
                    // device number row, its page
                    + "tap {Device-Number}\nwait 1\ntype 4 0057\ntap 7\nwait 2\n"
                    // sun protection threshold (slider popup), then its switch, then the threshold again: the switch stays on
                    + "tap 6\nwait 1\npick 2 3000\ntap 5\nwait 2\ntoggle 11\nwait 2\n"
                    + "tap 6\nwait 1\npick 2 2000\ntap 5\nwait 2\n"
                    // temperature and humidity offsets (list popups)
                    + "tap {measured and climate}\nwait 1\ntap {Label \"2\"}\ntap {Ok}\nwait 1\n"
                    + "tap {measured humidity}\nwait 1\ntap {Label \"3\"}\ntap {Ok}\nwait 2\n"
                    + "back\nwait 1\ntap {Connect sensor}\nwait 3");

                Assert.Matches("Label \"20[.,]5 °C\"", screen);
                Assert.Equal("LS30-0057", Encoding.ASCII.GetString(thermostat.Equipment[0][(byte)DeviceDataType.en_Name]));
                byte[] sunProtection = thermostat.Equipment[0][(byte)DeviceDataType.en_SunProtection];
                Assert.Equal(1, sunProtection[0]);
                Assert.Equal(25000f, BitConverter.ToSingle(sunProtection, 1));
                Assert.Equal(2f, thermostat.Values["to"]);
                Assert.Equal(3f, thermostat.Values["ho"]);

                // Opened again: read back from the sensor.
                string reopened = screen.Substring(screen.LastIndexOf("> tap", StringComparison.Ordinal));
                Assert.Contains("Label \"LS30-0057\"", reopened);
                Assert.Contains("Label \"25000 Lux\"", reopened);
                Assert.Contains("Switch on", reopened);
                Assert.Contains("Label \"2 °C\"", reopened);
                Assert.Contains("Label \"3 %\"", reopened);
            }
            finally
            {
                CrossBleAdapter.Peripherals.Remove(thermostat);
            }
        }

        /// <summary>
        /// An equipment answer is the whole UART frame [Target, Command, Length (2), id, DeviceDataType, value]: the
        /// decoder skips the header (sun protection: enable byte + float; PIN: text).
        /// </summary>
        [Fact]
        public void DeviceDataDecoder_ReadsTypeAndValueAfterTheFrameHeader()
        {
            byte[] header = { 0x04, 0x03, 7, 0 };
            var sun = EquipmentDataDecoder.DeviceDataDecoder(header.Concat(new byte[] { 2, (byte)DeviceDataType.en_SunProtection, 1 }).Concat(BitConverter.GetBytes(1500f)).ToArray());
            var pin = EquipmentDataDecoder.DeviceDataDecoder(header.Concat(new byte[] { 2, (byte)DeviceDataType.en_PinCode }).Concat(Encoding.ASCII.GetBytes("4711")).ToArray());

            Assert.Equal(DeviceDataType.en_SunProtection, sun.DataType);
            Assert.True(sun.IsEnabled);
            Assert.Equal(1500f, sun.Value);
            Assert.Equal("4711", pin.Text);
        }
    }
}
