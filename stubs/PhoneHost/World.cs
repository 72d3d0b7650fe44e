// PhoneHost, the phone's stand-in: the world around the phone, typed as commands. Time switches come into Bluetooth
// range (stubs/TimeSwitchSim), a time switch's tag is held to the NFC reader (stubs/NFCReader), another app hands a
// project file to the app (what Android's "open with" does).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.BluetoothLE;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.NFC;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using TimeSwitchSim;

namespace PhoneHost
{
    public sealed partial class Phone
    {
        /// <summary>
        /// The phone's NFC reader, set as the app's NFC at start.
        /// </summary>
        public static readonly NFCReader Reader = new NFCReader();

        /// <summary>
        /// The time switches whose tags have been held to the phone in this run, by password: a tag held again keeps
        /// its memory.
        /// </summary>
        readonly Dictionary<int, TimeSwitchTag> Tags = new Dictionary<int, TimeSwitchTag>();

        const string WorldCommands = "ble add NAME MAC [oem=N type=N id=N htype=N hclock=N pin=NNNN open], ble load FILE (a line per switch: NAME MAC [...]), ble remove MAC, ble sensor MAC ID NAME, nfc tag PASSWORD, nfc remove, gps LATITUDE LONGITUDE, gps off, open FILE";

        /// <summary>
        /// Runs a command of the world around the phone; false when line is none.
        /// </summary>
        bool World(string command, string rest)
        {
            string[] words = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            switch (command + " " + words.FirstOrDefault())
            {
                case "ble add" when words.Length >= 3:
                    var Switch = new TimeSwitch(words[1], words[2]);
                    foreach (string setting in words.Skip(3))
                        Set(Switch, setting);
                    CrossBleAdapter.Peripherals.Add(Switch);
                    return true;
                case "ble load" when words.Length == 2:
                    foreach (string line in File.ReadLines(words[1]))
                        World(command, "add " + line);
                    return true;
                case "ble remove" when words.Length == 2:
                    CrossBleAdapter.Peripherals.Remove(CrossBleAdapter.Peripherals.First(p => p.Address == words[1]));
                    return true;
                case "ble sensor" when words.Length == 4:
                    CrossBleAdapter.Peripherals.OfType<TimeSwitch>().First(p => p.Address == words[1]).AddSensor(byte.Parse(words[2], CultureInfo.InvariantCulture), words[3]);
                    return true;
                case "nfc tag" when words.Length == 2:
                    int password = int.Parse(words[1], CultureInfo.InvariantCulture);
                    if (!Tags.TryGetValue(password, out TimeSwitchTag tag))
                        Tags[password] = tag = new TimeSwitchTag(password);
                    Reader.PlaceTag(tag);
                    return true;
                case "nfc remove":
                    Reader.RemoveTag();
                    return true;
                case "gps off":
                    CrossGeolocator.Current.Fix = null;
                    return true;
            }
            if (command == "gps" && words.Length == 2)
            {
                CrossGeolocator.Current.Fix = new Position
                {
                    Timestamp = DateTimeOffset.Now,
                    Latitude = double.Parse(words[0], CultureInfo.InvariantCulture),
                    Longitude = double.Parse(words[1], CultureInfo.InvariantCulture)
                };
                return true;
            }
            if (command != "open" || rest == "")
                return false;

            // Android hands the file to MainActivity, whose ImportCLDxProject copies it into the project folder under a
            // time-stamped name and opens it.
            OEMModel.ImportFileName = "Import" + DateTime.Now.ToString("yy.MM.dd-HH:mm:ss") + ".cldx";
            File.Copy(rest, Path.Combine(StaticPaths.InternalProject_Path, OEMModel.ImportFileName));
            new CheckImportedProjectAndOpen().CheckAndOpen(OEMModel.ImportFileName);
            return true;
        }

        static void Set(TimeSwitch Switch, string setting)
        {
            string[] pair = setting.Split('=');
            byte Value() => byte.Parse(pair[1], CultureInfo.InvariantCulture);
            switch (pair[0])
            {
                case "oem": Switch.OemId = Value(); break;
                case "type": Switch.DeviceType = Value(); break;
                case "id": Switch.DeviceId = Value(); break;
                case "htype": Switch.HybridDeviceType = Value(); break;
                case "hclock": Switch.HybridClockType = Value(); break;
                case "pin": Switch.PinCode = pair[1]; break;
                case "open": Switch.IsOpen = true; break;
                default: throw new Refused($"unknown setting {Q(setting)}");
            }
        }
    }
}
