using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.BluetoothLE;
using TimeSwitchSim;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 16: BT Remote. Simulated time switches are added, configured (PIN, device number, name) and remembered; the
    // remote's commands reach them; the remembered devices are listed at the next start.
    public class BTRemoteTests
    {
        /// <summary>
        /// The scan page's device (row 4), then its PIN, device number and name pages.
        /// </summary>
        static string AddDevice(string pin, string name) =>
            $"tap {{plus_icon.png}}\nwait 2\ntap 4\nwait 3\ntype 3 {pin}\ntap 6\nwait 1\ntap 7\nwait 1\ntype 3 {name}\ntap 6\nwait 2\n";

        static TimeSwitch InRange(TimeSwitch Switch)
        {
            CrossBleAdapter.Peripherals.Add(Switch);
            return Switch;
        }

        /// <summary>
        /// A switch that notes each connection (true) and disconnection (false).
        /// </summary>
        sealed class WatchedSwitch : TimeSwitch
        {
            public readonly List<bool> Connections = new List<bool>();

            public WatchedSwitch(string Name, string Address) : base(Name, Address)
            {
            }

            protected override void OnConnectionChanged(bool connected)
            {
                base.OnConnectionChanged(connected);
                Connections.Add(connected);
            }
        }

        [Fact]
        public void Remote_AddsShutterAndSwitch_CommandsReachThem_AndTheyAreListedAtTheNextStart()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            var shutter = InRange(new TimeSwitch("EA36RC0012", "C0:FF:EE:00:16:01") { DeviceType = 4, DeviceId = 0, HybridDeviceType = 2, PinCode = "1234" });
            var clock = InRange(new TimeSwitch("EA36SC0007", "C0:FF:EE:00:16:02") { DeviceType = 4, DeviceId = 0, HybridDeviceType = 1, PinCode = "4321" });
            try
            {
                string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Remote control}\nwait 1\n"
                    + AddDevice("1234", "Kitchen blind")
                    // up, then rename
                    + "tap 4\nwait 1\ntap 2\nwait 1\ntype 3 Blind two\ntap 6\nwait 1\ntap {home_icon.png}\nwait 2\n"
                    + AddDevice("4321", "Garden")
                    // channel A on
                    + "tap 5\nwait 1");

                Assert.Contains("Image ic_rollladen_hmblau.png", screen);
                Assert.Contains("Label \"Channel A\"", screen);
                Assert.Equal(1, shutter.ChannelStates[0]);
                Assert.Equal(1, clock.ChannelStates[0]);
                Assert.Equal("1234", shutter.PinCode);

                // BT Remote opens by itself when devices are remembered.
                screen = PhoneScript.Run(home, "wait 3");
                Assert.Contains("BT_RemotePage", screen);
                Assert.Contains("Label \"Blind two\"", screen);
                Assert.Contains("Label \"Garden\"", screen);
            }
            finally
            {
                CrossBleAdapter.Peripherals.Remove(shutter);
                CrossBleAdapter.Peripherals.Remove(clock);
            }
        }

        /// <summary>
        /// The device page's settings (the names page) write a new PIN to the switch. The app switch drops the
        /// connection; on return the page connects again, unlocks with the new PIN, and its commands reach the switch.
        /// </summary>
        [Fact]
        public void Remote_NewPinFromItsSettingsReachesIt_SleepDisconnects_ResumeConnectsAgain()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            var shutter = new WatchedSwitch("EA36RC0012", "C0:FF:EE:00:16:04") { DeviceType = 4, DeviceId = 0, HybridDeviceType = 2, PinCode = "1234" };
            InRange(shutter);
            try
            {
                PhoneScript.Run(home, "wait 2\nmenu\ntap {Remote control}\nwait 1\n" + AddDevice("1234", "Kitchen blind")
                    + "tap {cogwheel_icon.png}\ntap {Pincode}\ntype 3 5678\ntap {Save}\nawait Label \"5678\"\nback\nwait 1\n"
                    // away and back, then down
                    + "sleep\nwait 1\nresume\nwait 5\ntap 7\nwait 1");

                Assert.Equal("5678", shutter.PinCode);
                Assert.Equal(new[] { true, false, true }, shutter.Connections.Take(3));
                Assert.Equal(2, shutter.ChannelStates[0]);
            }
            finally
            {
                CrossBleAdapter.Peripherals.Remove(shutter);
            }
        }

        /// <summary>
        /// A thermostat (an EA 46.22 set to the temperature role) opens the climate view; the set point is read from the
        /// switch, a step up is written to it, and its time programs open the temperature project although it
        /// advertises no clock type.
        /// </summary>
        [Fact]
        public void Remote_Thermostat_SetPointReachesIt_AndItsTimeProgramsOpen()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            var thermostat = InRange(new TimeSwitch("EA46TS0003", "C0:FF:EE:00:16:03") { DeviceType = 4, DeviceId = 1, HybridDeviceType = 4, PinCode = "1111" });
            try
            {
                string screen = PhoneScript.Run(home, "wait 2\nmenu\ntap {Remote control}\nwait 1\n"
                    + AddDevice("1111", "Living room")
                    + "tap {Button \"+\"}\nwait 2\ntap 17\nwait 3");

                Assert.Matches("Label \"21[.,]0\"", screen);
                Assert.Equal(21.1f, thermostat.Values["TC"], 3);
                Assert.Contains("MasterDetailClimateProjectView", screen);
            }
            finally
            {
                CrossBleAdapter.Peripherals.Remove(thermostat);
            }
        }
    }
}
