using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.DownUpload;
using StaticPaths = Save_n_carry.Models.Helper.StaticPaths;
using Xunit;

namespace Save_n_carry.Tests
{
    // Job 18 (the download and the check): the app lists the download server's folders and fetches a firmware file of
    // its folder, from an FTP server on this machine that the setting SAVE_N_CARRY_FTP names; of the stored packages
    // it offers the highest revision whose SHA-256 matches its .sha256 file.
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
        public async Task Download_ListsTheOEMFolder_AndFetchesItsFirmwareFile()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(root, "MELDANIX"));
            byte[] firmware = Enumerable.Range(0, 30000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(Path.Combine(root, "MELDANIX", "Puck_Rev12.zip"), firmware);
            string target = Directory.CreateTempSubdirectory().FullName;
            using var server = new FtpServer(root);
            Environment.SetEnvironmentVariable("SAVE_N_CARRY_FTP", $"ftp://127.0.0.1:{server.Port}//");

            var folders = await DownUploadClass.GetListOfFilesOnServer();
            var files = await DownUploadClass.GetListOfFilesOnServer(Defines.FTPAdress + "MELDANIX//");
            await DownUploadClass.DownloadFileWithoutUiAsync(files.Single(), target, false);

            Assert.True(folders.Single().IsDirectory);
            Assert.Equal("MELDANIX", folders.Single().Name);
            Assert.Equal(("Puck_Rev12.zip", firmware.Length, false), (files.Single().Name, files.Single().FileSizeInByte, files.Single().IsDirectory));
            Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(target, "Puck_Rev12.zip")));
        }

        /// <summary>
        /// Stand-in for the maker's download server: a small passive-mode FTP server on 127.0.0.1 serving a folder
        /// (login, PWD, CWD, TYPE, PASV, LIST, SIZE, RETR), as much as the app's FtpWebRequests use.
        /// </summary>
        sealed class FtpServer : IDisposable
        {
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            readonly string root;

            public FtpServer(string root)
            {
                this.root = root;
                listener.Start();
                Task.Run(Accept);
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            async Task Accept()
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(client));
                }
            }

            async Task Serve(TcpClient client)
            {
                using var stream = client.GetStream();
                using var reader = new StreamReader(stream);
                using var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
                string cwd = "";
                TcpListener data = null;
                await writer.WriteLineAsync("220 ready");
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    string arg = line.Length > verb.Length ? line.Substring(verb.Length + 1) : "";
                    string path = Path.Combine(root, Resolve(cwd, arg));
                    switch (verb)
                    {
                        case "USER": await writer.WriteLineAsync("331 password"); break;
                        case "PASS": await writer.WriteLineAsync("230 logged in"); break;
                        case "PWD": await writer.WriteLineAsync($"257 \"/{cwd}\""); break;
                        case "CWD": cwd = Resolve(cwd, arg); await writer.WriteLineAsync("250 ok"); break;
                        case "SIZE": await writer.WriteLineAsync($"213 {new FileInfo(path).Length}"); break;
                        case "PASV":
                            data = new TcpListener(IPAddress.Loopback, 0);
                            data.Start();
                            int port = ((IPEndPoint)data.LocalEndpoint).Port;
                            await writer.WriteLineAsync($"227 passive (127,0,0,1,{port / 256},{port % 256})");
                            break;
                        case "LIST":
                        case "RETR":
                            await writer.WriteLineAsync("150 opening");
                            using (TcpClient channel = await data.AcceptTcpClientAsync())
                            using (NetworkStream output = channel.GetStream())
                            {
                                byte[] bytes = verb == "RETR" ? File.ReadAllBytes(path)
                                    : System.Text.Encoding.ASCII.GetBytes(string.Concat(new DirectoryInfo(path).GetFileSystemInfos().Select(entry => entry is DirectoryInfo
                                        ? $"drwxr-xr-x 1 ftp ftp 0 Jan 01 00:00 {entry.Name}\r\n"
                                        : $"-rw-r--r-- 1 ftp ftp {((FileInfo)entry).Length} Jan 01 00:00 {entry.Name}\r\n")));
                                await output.WriteAsync(bytes);
                            }
                            data.Stop();
                            await writer.WriteLineAsync("226 done");
                            break;
                        case "QUIT": await writer.WriteLineAsync("221 bye"); return;
                        default: await writer.WriteLineAsync("200 ok"); break;
                    }
                }
            }

            /// <summary>
            /// The folder path, below the root, that arg names from cwd.
            /// </summary>
            static string Resolve(string cwd, string arg)
            {
                string joined = arg.StartsWith("/") ? arg : cwd + "/" + arg;
                return string.Join("/", joined.Split('/', StringSplitOptions.RemoveEmptyEntries));
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
