using System;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Plugin.BLE_ProductDefines;
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using StaticPaths = Save_n_carry.Models.Helper.StaticPaths;
using TimeSwitchSim;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 18: at start the app downloads the firmware packages of its folder from the FTP server that the settings
    // SAVE_N_CARRY_FTP and SAVE_N_CARRY_FTP_USER name (vsftpd on this machine); of the stored packages it offers the
    // highest revision whose SHA-256 matches its .sha256 file, and updates a switch with it over Nordic Secure DFU.
    public class FirmwareDownloadTests
    {
        [Fact]
        public async Task StoredPackages_ACorruptedZipIsRefused_TheHighestGoodRevisionIsOffered()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            PhoneScript.Run(home, "wait 2");
            string dfu = StaticPaths.InternalDFU_Path;
            byte[] good = { 1, 2, 3 }, corrupted = { 1, 2, 4 };
            File.WriteAllBytes(Path.Combine(dfu, "P1_B2_N3_Rev_0003_dfu_package.zip"), good);
            File.WriteAllText(Path.Combine(dfu, "P1_B2_N3_Rev_0003_dfu_package.sha256"), Convert.ToHexString(SHA256.HashData(good)).ToLowerInvariant() + "  P1_B2_N3_Rev_0003_dfu_package.zip\n");
            File.WriteAllBytes(Path.Combine(dfu, "P1_B2_N3_Rev_0004_dfu_package.zip"), corrupted);
            File.WriteAllText(Path.Combine(dfu, "P1_B2_N3_Rev_0004_dfu_package.sha256"), Convert.ToHexString(SHA256.HashData(good)) + "\n");

            var found = await new DFU_Service().CheckRevisionOnStorage((BLEProductDefines.en_oem_id)1, (BLEProductDefines.en_Clock_type)2, 3, 1);

            Assert.Equal((Path.Combine(dfu, "P1_B2_N3_Rev_0003_dfu_package.zip"), 3), (found.RevisionZipFileName, found.FoundRevision));
            Assert.False(File.Exists(Path.Combine(dfu, "P1_B2_N3_Rev_0004_dfu_package.zip")));
        }

        [Fact]
        public void StartDownloadsThePackage_AndTheUpdateOfASwitchEndsInSuccess()
        {
            // Served by tests/ftp/start.sh (vsftpd; .ci/run starts it); VelteNix is the phone's OEM download folder,
            // P2_B5_N1 the packages of the SC 28.11 pro4 (OEM 2, clock type 5, device id 0 counted as 1).
            string folder = Directory.CreateDirectory("/tmp/save_n_carry-ftp/VelteNix").FullName, name = "P2_B5_N1_Rev_0132_dfu_package";
            byte[] firmware = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, name + ".zip"), ZipArchiveMode.Create))
            {
                using (Stream init = zip.CreateEntry("app.dat").Open())
                    init.Write(BitConverter.GetBytes(firmware.Length));
                using (Stream image = zip.CreateEntry("app.bin").Open())
                    image.Write(firmware);
            }
            byte[] package = File.ReadAllBytes(Path.Combine(folder, name + ".zip"));
            File.WriteAllText(Path.Combine(folder, name + ".sha256"), Convert.ToHexString(SHA256.HashData(package)) + "  " + name + ".zip\n");
            Environment.SetEnvironmentVariable("SAVE_N_CARRY_FTP", "ftp://127.0.0.1:2121//");
            Environment.SetEnvironmentVariable("SAVE_N_CARRY_FTP_USER", "anonymous");
            string home = Directory.CreateTempSubdirectory().FullName;
            try
            {
                PhoneScript.Run(home, string.Join("\n",
                    "wait 2", "ble add SC2811 C0:FF:EE:00:00:01 oem=2 type=5 id=0", "wait 12",
                    "menu", "tap {read}", "tap {Bluetooth devices}", "tap {Ok}", "wait 2", "tap { row}", "wait 1", "type {Entry} Fw1", "tap {Ok}",
                    "await New version: 132", "tap {Ok}", "await Update finished", "wait 6"));

                Assert.Equal(package, File.ReadAllBytes(Path.Combine(home, "DFU", name + ".zip")));
                Assert.Equal(firmware, ((TimeSwitch)CrossBleAdapter.Peripherals.Single()).Firmware);
            }
            finally
            {
                Directory.Delete(folder, true);
                CrossBleAdapter.Peripherals.Remove(CrossBleAdapter.Peripherals.Single());
            }
        }
    }
}
