/*
 * Tests that drive the app through PhoneScript.Run scripts against simulated TimeSwitch
 * peripherals, then check the screen text it returns and the project files it saved under the
 * test's home folder; two tests also call TranscieveConverter and BLEDevice directly. The switches
 * in range live in the static CrossBleAdapter.Peripherals list, which every test shares, so
 * Dispose empties it after each test. The send-then-read tests run their scripts in one home
 * folder, so the project saved by the send script is still on disk when the read script and the
 * asserts load it back through SaveNLoad.LoadProject.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.Project;
using TimeSwitchSim;
using Xunit;

namespace Save_n_carry.Tests
{
    // Jobs 14 and 15: a project is sent from its page to a simulated time switch (scan, connect, transfer), then read
    // back into a new project with the menu's read; and the UART framing and switching-time record the transfer rests on.
    public class BluetoothTransferTests : IDisposable
    {
        // Each test leaves no switch in range for the next one.
        public void Dispose()
        {
            // Enumerates a copy, so removing switches does not modify the collection being
            // enumerated; xUnit builds a new instance for each test and disposes it after that
            // test.
            foreach (Peripheral Switch in CrossBleAdapter.Peripherals.ToList())
                CrossBleAdapter.Peripherals.Remove(Switch);
        }

        /// <summary>
        /// The full clock name the read project must carry; the script picks the same clock by its
        /// shorter list text "SC 28.11 pro4".
        /// </summary>
        const string WeekClock = "SC 28.11 pro4 // 172 411 pro4";

        [Fact]
        public void SendThenRead_TheReadProjectEqualsTheSentOne()
        {
            // A fresh temporary home keeps one test's saved projects and remembered devices from
            // showing up in another.
            string home = Directory.CreateTempSubdirectory().FullName;
            // Both switches are added by the script with the same oem and type but device ids 0
            // and 1; the project is named Week1, gets one ON time at 06:30, and the script waits
            // for "Transfer successful" before returning.
            string sent = PhoneScript.Run(home, string.Join("\n",
                "wait 2",
                "ble add SC2811 C0:FF:EE:00:00:01 oem=2 type=5 id=0",
                "ble add SC2821 C0:FF:EE:00:00:02 oem=2 type=5 id=1",
                "menu", "tap {New}", "tap {SC 28.11 pro4}", "tap {Ok}", "type {Entry} Week1", "tap {Ok}",
                "tap {\"+\"}", "tap {Basic control function}", "tap {ON}", "tap {Ok}", "wait 1", "pick {TimePicker} 06:30", "tap {Ok}", "wait 1",
                "tap {CustomCheckbox}",
                "tap {ic_phonelink_ring}", "wait 4", "tap { row}", "await Device found", "wait 2",
                "tap {ic_phonelink_ring}", "tap {Ok}", "await Transfer successful"));

            // The scan lists only the switch of the project's clock (the other one has another device id).
            Assert.Contains("Label \"SC2811\"", sent);
            // The second switch must be filtered out of the scan list, not just left untapped.
            Assert.DoesNotContain("Label \"SC2821\"", sent);
            Assert.Contains("Transfer successful", sent);
            // Peripherals holds Peripheral objects; the cast reaches the simulated switch's state,
            // found by the address given in the script.
            var Switch = (TimeSwitch)CrossBleAdapter.Peripherals.First(p => p.Address == "C0:FF:EE:00:00:01");
            // Exactly one switching time must have arrived at the switch.
            Assert.Single(Switch.SwitchingTimes);
            // The switch's Random must be 1 after a send whose script tapped the checkbox before
            // sending.
            Assert.Equal(1, Switch.Random);

            // The read script runs in the same home and names the read project Back1; the closing
            // wait leaves time for the read to finish and the project to be saved.
            PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 1", "type {Entry} Back1", "tap {Ok}", "wait 5"));

            // Both projects are compared as saved on disk, not as shown on screen.
            UserProject Week = SaveNLoad.LoadProject(Path.Combine(home, "Projects", "Week1.cldx"));
            UserProject Back = SaveNLoad.LoadProject(Path.Combine(home, "Projects", "Back1.cldx"));
            Assert.Equal(WeekClock, Back.ClockName);
            Assert.True(Back.ClockOptions.Random);
            SchaltzeitStructClass Original = Assert.Single(Week.UserSWTList), Read = Assert.Single(Back.UserSWTList);
            // The time is kept in minutes after midnight: 06:30 is 6 * 60 + 30 = 390.
            Assert.Equal(6 * 60 + 30, Read.Schaltzeit);
            // Tuples let one assert compare all three fields and report them together on failure.
            Assert.Equal((Original.Schaltzeit, Original.Schaltfunktion, Original.Schalttyp), (Read.Schaltzeit, Read.Schaltfunktion, Read.Schalttyp));
            Assert.Equal(Original.Wochentage, Read.Wochentage);
            Assert.Equal(Original.Kanal, Read.Kanal);
        }

        [Fact]
        public void ShutterClock_SendThenReadAfterHome_TheReadProjectEqualsTheSentOne()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            // Added directly with an object initializer instead of a "ble add" script line, with
            // hybrid type 2.
            CrossBleAdapter.Peripherals.Add(new TimeSwitch("EA36RC", "C0:FF:EE:00:00:11") { OemId = 2, DeviceType = 4, HybridDeviceType = 2 });
            // Two times are entered, 07:15 for Mon - Fri and then 20:45; the script expects an
            // "Invalid time" prompt, dismisses it with Ok, sends, goes home and reads into Back1,
            // all in one run.
            string shown = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {New}", "tap {EA 36.22 pro4 [RC]}", "tap {Ok}", "type {Entry} Shut1", "tap {Ok}",
                "tap {--:--}", "tap {Mon - Fri}", "tap {Ok}", "wait 1", "tap {Time}", "tap {Ok}", "wait 1", "pick {TimePicker} 07:15", "tap {Ok}", "wait 1",
                "tap {--:--}", "tap {Ok}", "wait 1", "tap {Time}", "tap {Ok}", "wait 1", "pick {TimePicker} 20:45", "tap {Ok}", "wait 1",
                "tap {CustomCheckbox}",
                "tap {ic_phonelink_ring}", "wait 4", "tap { row}", "await Invalid time", "tap {Ok}", "await Device found", "wait 2",
                "tap {ic_phonelink_ring}", "tap {Ok}", "await Transfer successful", "wait 2", "tap {home_icon}",
                "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 1", "type {Entry} Back1", "tap {Ok}", "wait 5"));

            Assert.DoesNotContain("Transfer failed", shown);
            UserProject Shutter = SaveNLoad.LoadProject(Path.Combine(home, "Projects", "Shut1.cldx"));
            UserProject Back = SaveNLoad.LoadProject(Path.Combine(home, "Projects", "Back1.cldx"));
            Assert.Equal("EA 36.22 pro4 [RC]", Back.ClockName);
            Assert.True(Back.ClockOptions.Random);
            // Flattens a switching time into one string; channels and weekdays are joined
            // explicitly because interpolating an array would print only its type name.
            Func<SchaltzeitStructClass, string> Key = s => $"{s.Schaltzeit} {s.Schaltfunktion} {s.Schalttyp} {string.Join(",", s.Kanal)} {string.Join(",", s.Wochentage)}";
            // Proves the 20:45 time (1245 minutes) was saved, so the equality below is not between
            // two lists that both lack it.
            Assert.Contains(Shutter.UserSWTList, s => s.Schaltzeit == 20 * 60 + 45);
            // The keys are compared element by element, so the read project must list the times in
            // the same order as the sent one.
            Assert.Equal(Shutter.UserSWTList.Select(Key), Back.UserSWTList.Select(Key));
        }

        // An astro switch from the factory stands at DE 78, which the read finds in the app's postcode table; the
        // postcode changed to 80 is sent and read back with its table index.
        [Fact]
        public void AstroClock_ReadFromTheFactory_ThenSendThenRead_KeepsThePostcode()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            // The first read comes before any send, so it shows the switch's factory postcode; the
            // postcode is then changed to 80 in the settings, sent, and read again into the
            // project Back.
            string shown = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "ble add SC2813 C0:FF:EE:00:00:31 oem=2 type=5 id=2",
                "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 1", "type {Entry} Yard", "tap {Ok}", "wait 6",
                "tap {cogwheel}", "wait 1", "tap {\"Postcode\"}", "tap {\"80\"}", "tap {Ok}", "wait 1", "back", "wait 1",
                "tap {ic_phonelink_ring}", "wait 1", "toggle {Switch off}", "toggle {Switch off}", "tap {Ok}", "await Transfer successful", "wait 2",
                "tap {home_icon}", "wait 1",
                "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 1", "type {Entry} Back", "tap {Ok}", "wait 6"));

            Assert.DoesNotContain("Transfer failed", shown);
            Assert.Contains("Label \"DE - Deutschland\"", shown);
            Assert.Contains("Label \"78\"", shown);
            UserProject Back = SaveNLoad.LoadProject(Path.Combine(home, "Projects", "Back.cldx"));
            // Checks the postcode text together with the table index and coordinates stored with
            // it.
            Assert.Equal(("80", 468, 48, 11), (Back.ClockOptions.ZIPString, Back.ClockOptions.ZIPIndex, Back.ClockOptions.Latitude, Back.ClockOptions.Longitude));
        }

        // An astro switch with a newer postcode table (version 20) stands in a country past the app's V19 list (at Dubai's
        // position): the read ends failed, the start page is shown again, and the project (saved when it was named) keeps
        // nothing of the half read.
        [Fact]
        public void AstroClock_ReadWithACountryTheAppDoesNotKnow_EndsFailedAndKeepsNothingOfIt()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            // The switch is set to postcode table version 20, country 27, position 25/55 and a GMT
            // offset of 240 minutes, which is four hours.
            CrossBleAdapter.Peripherals.Add(new TimeSwitch("SC2813", "C0:FF:EE:00:00:32") { OemId = 2, DeviceType = 5, DeviceId = 2, PLZVersion = 20, Country = 27, Latitude = 25, Longitude = 55, GMTMinutes = 240 });
            string shown = PhoneScript.Run(home, string.Join("\n",
                "wait 2", "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 1", "type {Entry} Abroad", "tap {Ok}", "wait 6"));

            Assert.Contains("Transfer failed", shown);
            // Only the last screen dump, the text after the last "--- screen" marker, must show
            // the start page; earlier screens may show others.
            Assert.Contains("MasterHomePage", shown.Substring(shown.LastIndexOf("--- screen")));
            UserProject Abroad = SaveNLoad.LoadProject(Path.Combine(home, "Projects", "Abroad.cldx"));
            // The project file exists because it was saved when named; its coordinates must not be
            // the switch's 25/55.
            Assert.NotEqual((25, 55), (Abroad.ClockOptions.Latitude, Abroad.ClockOptions.Longitude));
        }

        [Fact]
        public void ClimateClock_SendThenRead_TheReadProjectShowsTheSentTimes()
        {
            // A temporary home is passed inline because no project file is loaded afterwards.
            string shown = PhoneScript.Run(Directory.CreateTempSubdirectory().FullName, string.Join("\n",
                "wait 2", "ble add EA46T C0:FF:EE:00:00:21 oem=2 type=4 id=1 htype=4 hclock=4",
                "menu", "tap {New}", "tap {EA 46.22 pro4 [Klima] Temperature}", "tap {Ok}", "wait 1", "tap {Overwrite}", "wait 1",
                "tap {\"06:00\"}", "wait 1", "tap {Ok}", "wait 1", "tap {\"Time\"}", "wait 1", "tap {Ok}", "wait 1", "pick {TimePicker} 07:15", "wait 1",
                "tap {ic_phonelink_ring}", "wait 4", "tap { row}", "wait 4", "tap {ic_phonelink_ring}", "wait 2",
                "toggle {Switch off}", "toggle {Switch off}", "tap {Ok}", "await Transfer successful", "wait 6",
                "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 2", "type {Entry} Back2", "wait 1", "tap {Ok}", "wait 5"));

            // The switching times, the time and the settings are sent together.
            Assert.DoesNotContain("Transfer failed", shown);
            // Checks the last screen only, which shows the read project named Back2 with its 07:15
            // time.
            string read = shown.Substring(shown.LastIndexOf("--- screen"));
            Assert.Contains("Label \"Back2\"", read);
            Assert.Contains("Label \"07:15\"", read);
        }

        [Fact]
        public void SwitchFindsTheChecksumWrong_TheTransferEndsFailed()
        {
            // Set up with CrcMismatch; the script waits for "Transfer failed" rather than success.
            var Switch = new TimeSwitch("SC2811", "C0:FF:EE:00:00:03") { OemId = 2, DeviceType = 5, CrcMismatch = true };
            CrossBleAdapter.Peripherals.Add(Switch);
            string sent = PhoneScript.Run(Directory.CreateTempSubdirectory().FullName, string.Join("\n",
                "wait 2", "menu", "tap {New}", "tap {SC 28.11 pro4}", "tap {Ok}", "type {Entry} Week1", "tap {Ok}",
                "tap {ic_phonelink_ring}", "wait 4", "tap { row}", "await Device found", "wait 2",
                "tap {ic_phonelink_ring}", "tap {Ok}", "await Transfer failed"));

            // Searches every screen dump, so success must never have been shown, not just missing
            // at the end.
            Assert.DoesNotContain("Transfer successful", sent);
        }

        [Fact]
        public void SwitchingTimeRecords_DecodeToWhatWasEncoded()
        {
            // The clock lists are static and are filled here only when still empty, since this
            // test builds its project without starting the app through PhoneScript.
            if (Models.Project.Clocks.AvailableClocks.Count == 0)
            {
                Plugin.Clocks.Clocks.Generate_Clock_Lists();
                Models.Project.Clocks.SetNewClockList(Plugin.Clocks.Clocks.HM_SC_List);
            }
            UserProject Project = new UserProject("SC 28.21 pro4 // 172 421 pro4", (int)ClockFunctions.en_ClockfunctionType.WEEK);
            // Covers the first and last minute of the day (0 and 23 * 60 + 59 = 1439), both
            // channels and both switching types.
            SchaltzeitStructClass[] Times =
            {
                Time(6 * 60 + 30, SchaltfunktionClass.en_UsedSchaltfunktion.Ein, SchalttypClass.en_UsedSchalttyp.Standard, 0, true, true, true, true, true, false, false),
                Time(23 * 60 + 59, SchaltfunktionClass.en_UsedSchaltfunktion.Aus, SchalttypClass.en_UsedSchalttyp.Standard, 1, false, false, false, false, false, true, true),
                Time(0, SchaltfunktionClass.en_UsedSchaltfunktion.Ein, SchalttypClass.en_UsedSchalttyp.Permanent, 0, true, false, true, false, true, false, true),
            };
            Project.UserSWTList.AddRange(Times);

            byte[] Data = TranscieveConverter.CreateDataArrayFromProject(Project);
            // The offset in the encoded buffer where the switching-time records start.
            int Start = TranscieveConverter.GetCorrectIndizesForProject(Project).DataBufferSWT_StartIndex;

            for (int i = 0; i < Times.Length; i++)
            {
                // Each record takes 8 bytes, so record i starts at Start + 8 * i: the third is at
                // Start + 16. Result blocks until the decode task ends.
                SchaltzeitStructClass Read = TranscieveConverter.DecodeSingleReadSWT(Data.ToList(), Project, Start + 8 * i).Result;
                Assert.Equal((Times[i].Schaltzeit, Times[i].Schaltfunktion, Times[i].Schalttyp), (Read.Schaltzeit, Read.Schaltfunktion, Read.Schalttyp));
                Assert.Equal(Times[i].Wochentage, Read.Wochentage);
                Assert.Equal(Times[i].Kanal, Read.Kanal);
            }
        }

        [Fact]
        public async Task UART_LongFramesGoInPackets_AnswersAreJoined_ErrorsRefuse()
        {
            var Switch = new TimeSwitch("SC2811", "C0:FF:EE:00:00:09") { PinCode = "1234" };
            CrossBleAdapter.Peripherals.Add(Switch);
            // Connected as the project page does it (the ATT MTU stays 23: 20 bytes a packet).
            IDevice Radio = (await CrossBleAdapter.Current.Scan().FirstAsync(r => r.Device.NativeDevice.ToString() == Switch.Address)).Device;
            var BLE = new BLEDevice(new BLEDeviceStruct { BLEDevice = Radio, MacAdress = Switch.Address });
            BLE.ConnectToDeviceAndSubscribe(false, false);
            // Characteristics are discovered only after the status has reached Connected.
            await Radio.WhenStatusChanged().FirstAsync(s => s == ConnectionStatus.Connected);
            // TX is kept for writes; each RX notification's bytes are passed to UART_RX_Reciever,
            // which receives the switch's answers.
            foreach (IGattCharacteristic Characteristic in await Radio.GetKnownService(GattDefinesClass.NORDIC_UART_SERVICE).SelectMany(s => s.DiscoverCharacteristics()).ToList())
            {
                if (Characteristic.Uuid == GattDefinesClass.UART_TX_GATT)
                    BLE.TXCharacteristic = Characteristic;
                if (Characteristic.Uuid == GattDefinesClass.UART_RX_GATT)
                {
                    BLE.RXCharacteristic = Characteristic;
                    Characteristic.RegisterAndNotify(false, true).Subscribe(r => BLE.UART_RX_Reciever(r.Data));
                }
            }
            // Both characteristics must be set before any UART request below.
            Assert.True(BLE.CheckIfGattUARTIsReady());

            // A 36-byte request and its 36-byte answer each take two packets.
            string Name = "A-name-of-thirty-characters-long";
            // The name is checked twice: on the simulated switch itself and as read back over the
            // UART.
            Assert.True((await BLE.WriteBLEDeviceName(Name)).IsSuccessful);
            Assert.Equal(Name, Switch.Name);
            Assert.Equal(Name, await BLE.ReadBLEDeviceNameAsync());

            // A wrong PIN is answered with an error, the right one unlocks.
            Assert.False((await BLE.WriteUnlockViaPinCodeAsync("0000")).IsSuccessful);
            Assert.True((await BLE.WriteUnlockViaPinCodeAsync("1234")).IsSuccessful);
            // Disconnecting ends the connection before Dispose takes the switch out of range.
            await BLE.DisconnectAndClear();
        }

        /// <summary>
        /// Channel picks one of two channel flags: 0 gives { true, false }, 1 gives { false, true
        /// }. Weekdays is stored as given, so the three times above pass seven flags each.
        /// </summary>
        static SchaltzeitStructClass Time(int Minutes, SchaltfunktionClass.en_UsedSchaltfunktion Function, SchalttypClass.en_UsedSchalttyp Type, int Channel, params bool[] Weekdays)
        {
            return new SchaltzeitStructClass
            {
                Schaltzeit = Minutes,
                Schaltfunktion = Function,
                Schalttyp = Type,
                Kanal = new[] { Channel == 0, Channel == 1 },
                Wochentage = Weekdays
            };
        }
    }
}
