/*
 * Lists an FTP directory, downloads files from it, and keeps the local DFU folder in line with the
 * server. Downloads go either through a WebClient or through two FtpWebRequests: one asks for the
 * size, and a fresh one transfers the data. They refuse directories and names that contain path
 * parts, and they write to DestinationFolder + "/" + Name. DownloadNewUpdatesAsync drives the
 * update pass: it lists the server root, enters the matching OEM or development subfolder, and
 * fetches files that are missing locally or whose size differs. StaticPaths.CreatePathsForDevice
 * must have set InternalDFU_Path first. Errors are swallowed throughout, so failures show up only
 * as empty lists or files that were skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using Plugin.Connectivity;

using Save_n_carry.Models.Helper;
using Save_n_carry.Views.BluetoothLE;

using Xamarin.Forms;

using static Save_n_carry.Models.DownUpload.Defines;

namespace Save_n_carry.Models.DownUpload
{
    public static class DownUploadClass
    {
        #region Public Properties

        /// <summary>
        /// DownloadNewUpdatesAsync sets this to true once its server pass finishes. It stays
        /// unchanged when connectivity is unsupported, the device is offline, or an exception
        /// escapes before that point.
        /// </summary>
        public static bool AllUpdatesChecked { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// If the Paramter is null, the the default Folder from FTP is selected
        /// </summary>
        public static async Task<List<DirectoryItem>> GetListOfFilesOnServer(string OEMFolder = null)
        {
            // A non-null folder must be a full FTP address, such as FTPAdress + name + "//",
            // because it replaces the root address outright.
            var Folder = OEMFolder == null ? Defines.FTPAdress : OEMFolder;

            // Runs the blocking FTP listing on the thread pool. The result is never null: a
            // failure yields an empty list, or a partial one.
            return await Task.Run(() => GetDirectoryInformation(Folder, Defines.FTPUsername, Defines.FTPPassword));
        }

        public static async Task DownloadMultipleFilesAsync(List<DirectoryItem> FilesList, string DestinationFolder, DownUploadPage PopUpPage)
        {
            // Starts every download at once against one popup. Each download subscribes its own
            // client to the popup's CancelDownload event, so one cancel reaches all of them.
            await Task.WhenAll(FilesList.Select(file => DownloadFileAsync(file, DestinationFolder, PopUpPage)));
        }

        /// <summary>
        /// Despite the name, this downloads a single item.
        /// </summary>
        public static async Task DownloadMultipleFilesWithoutUIAsync(DirectoryItem FilesToDownload, string DestinationFolder, bool WebClient = true)
        {
            await DownloadFileWithoutUiAsync(FilesToDownload, DestinationFolder, WebClient);
        }

        /// <summary>
        /// Downloads the File from the server
        /// </summary>
        /// <param name="item">File to download</param>
        /// <param name="DestinationFolder">Folder where the file is saved in filesystem.</param>
        /// <param name="PopUpPage">Page that shows the progress of the download</param>
        /// <param name="WebClient">Download with a WebClient instead of a FtpWebRequest</param>
        public static async Task DownloadFileAsync(DirectoryItem item, string DestinationFolder, DownUploadPage PopUpPage, bool WebClient = true)
        {
            DownUploadPage loadingPopup = PopUpPage;
            DirectoryItem item_curr = item;
            // Directories are skipped silently because only files can be saved.
            if (item_curr.IsDirectory)
            {
                return;
            }

            // This keeps the file directly inside DestinationFolder. For example, "sub/fw.zip" or
            // ".." is refused.
            if (!IsPlainFileName(item_curr.Name))
            {
                return;
            }

            string DownloadDirectory = DestinationFolder;

            if (WebClient)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        // Credentials are attached only when both values are set.
                        if (Username != null && Password != null)
                        {
                            client.Credentials = new NetworkCredential(Username, Password);
                        }

                        client.DownloadProgressChanged += loadingPopup.DownloadProgressHasChanged;
                        // CancelAsync makes the awaited DownloadFileTaskAsync fail. The catch
                        // below then ends the method without a report.
                        loadingPopup.CancelDownload += new DownUploadPage.CancelEventHandler(delegate (object s, EventArgs e) { client.CancelAsync(); });

                        // The popup is a UI element, so its properties are changed on the main
                        // thread.
                        Device.BeginInvokeOnMainThread(() => { loadingPopup.DownloadFileName = item_curr.Name; });
                        await client.DownloadFileTaskAsync(new Uri(item_curr.AbsolutePath), DownloadDirectory + "/" + item_curr.Name);
                    }
                }
                catch (Exception)
                {
                    // Any failure, cancellation included, ends the method quietly. The caller
                    // cannot tell it apart from success.
                    return;
                }
            }
            else
            {
                // The first request only asks for the file size, which is needed to turn bytes
                // into a percentage. A request cannot be reused once its response has been
                // fetched, so it is aborted and a new one is built for the transfer.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(item_curr.AbsolutePath));
                try
                {
                    request.Credentials = new NetworkCredential(FTPUsername, FTPPassword);
                    request.Method = WebRequestMethods.Ftp.GetFileSize;

                    long size = request.GetResponse().ContentLength;
                    request.Abort();
                    request = (FtpWebRequest)WebRequest.Create(new Uri(item_curr.AbsolutePath));
                    request.Credentials = new NetworkCredential(FTPUsername, FTPPassword);
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.KeepAlive = false;
                    // -1 means an infinite timeout, so a stalled transfer waits with no limit.
                    request.Timeout = -1;

                    // The blocking read loop runs on a worker task, so the awaiting caller is not
                    // held up.
                    await Task.Factory.StartNew(() =>
                        {
                            using (Stream ftpStream = request.GetResponse().GetResponseStream())
                            {
                                using (Stream fileStream = File.Create(DownloadDirectory + "/" + item_curr.Name))
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        loadingPopup.DownloadFileName = item_curr.AbsolutePath;
                                    });

                                    // The stream is copied in chunks of 10240 bytes until Read
                                    // returns 0.
                                    var buffer = new byte[10240];
                                    int read;
                                    while ((read = ftpStream.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        fileStream.Write(buffer, 0, read);
                                        // The position is captured in a local variable before the
                                        // UI update is queued. Each queued update then shows the
                                        // value for its own chunk, not a later one.
                                        long position = fileStream.Position;
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            // This gives a whole-number percentage. For example,
                                            // 5120 bytes written of 20480 gives 25. An empty file
                                            // never enters the loop, so a size of 0 is never
                                            // divided by.
                                            double prog = Math.Round(((double)position /
                                                        (double)size) * 100, 0);
                                            loadingPopup.ProgressChangedValue = prog;
                                        });
                                    }
                                }
                            }
                        });
                }
                catch (Exception)
                {
                    // A file that File.Create has already made stays on disk with whatever was
                    // written before the error.
                    return;
                }
                finally
                {
                    // Aborting in finally releases the FTP connection whether the transfer worked
                    // or failed.
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// Works like DownloadFileAsync, but with no popup, no progress and no cancel hook.
        /// </summary>
        public static async Task DownloadFileWithoutUiAsync(DirectoryItem item, string DestinationFolder, bool WebClient = true)
        {
            if (item.IsDirectory)
            {
                return;
            }

            if (!IsPlainFileName(item.Name))
            {
                return;
            }

            string DownloadDirectory = DestinationFolder;

            if (WebClient)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        if (Username != null && Password != null)
                        {
                            client.Credentials = new NetworkCredential(Username, Password);
                        }

                        await client.DownloadFileTaskAsync(new Uri(item.AbsolutePath), DownloadDirectory + "/" + item.Name);
                    }
                }
                catch (Exception)
                {
                    return;
                }
            }
            else
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(item.AbsolutePath));
                try
                {
                    request.Credentials = new NetworkCredential(FTPUsername, FTPPassword);
                    request.Method = WebRequestMethods.Ftp.GetFileSize;
                    // The size is thrown away, but the size query still runs. A file missing on
                    // the server therefore fails here, before any local file is created.
                    _ = request.GetResponse().ContentLength;
                    request.Abort();
                    request = (FtpWebRequest)WebRequest.Create(new Uri(item.AbsolutePath));
                    request.Credentials = new NetworkCredential(FTPUsername, FTPPassword);
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.UsePassive = true;
                    request.UseBinary = true;
                    request.KeepAlive = false;
                    request.Timeout = -1;

                    await Task.Factory.StartNew(() =>
                    {
                        using (Stream ftpStream = request.GetResponse().GetResponseStream())
                        {
                            using (Stream fileStream = File.Create(DownloadDirectory + "/" + item.Name))
                            {
                                var buffer = new byte[10240];
                                int read;
                                while ((read = ftpStream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    fileStream.Write(buffer, 0, read);
                                }
                            }
                        }
                    });
                }
                catch (Exception)
                {
                    return;
                }
                finally
                {
                    request.Abort();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reads the directory listing of the FTP address
        /// </summary>
        private static List<DirectoryItem> GetDirectoryInformation(string address, string username, string password)
        {
            // Items parsed before an exception stay in the list that is returned.
            List<DirectoryItem> list = new List<DirectoryItem>();
            string[] responses = null;

            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(address);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.Credentials = new NetworkCredential(username, password);
                request.UsePassive = true;
                request.UseBinary = true;
                request.KeepAlive = false;

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        //split the Items in the FtpList
                        responses = reader.ReadToEnd().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }

                // Each line is expected in Unix "ls -l" form. Once empty tokens are removed, token
                // 0 holds the permissions, token 4 the size, and the last token the name.
                foreach (string line in responses)
                {
                    //split the single item
                    var result = line.Split(' ').ToList();

                    //Remove the empty items
                    result.RemoveAll(x => x.Equals(String.Empty));

                    //Check if is directory
                    bool isDirectory = false;
                    // Any "d" in the permission token marks a directory, as in "drwxr-xr-x".
                    if (result.ElementAt(0).Contains("d"))
                    {
                        isDirectory = true;
                    }

                    //Get the last item
                    string item_name = result.Last();

                    // BaseUri is the listing address, so AbsolutePath becomes that address plus
                    // the name. Convert.ToInt32 throws on a size above int.MaxValue or on
                    // non-numeric text, and that ends parsing for all remaining lines.
                    DirectoryItem item = new DirectoryItem()
                    {
                        BaseUri = new Uri(address),
                        FileSizeInByte = Convert.ToInt32(result.ElementAt(4)),
                        IsDirectory = isDirectory,
                        Name = item_name
                    };
                    list.Add(item);
                }
            }
            catch (Exception)
            {
            }
            // The list is returned even after a failure, possibly empty, so callers never receive
            // null.
            return list;
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and its completion is visible only
        /// through AllUpdatesChecked. The outer catch keeps exceptions from reaching the
        /// synchronization context.
        /// </summary>
        public static async void DownloadNewUpdatesAsync(string OEMDownloadFolder = null)
        {
            try
            {
                if (CrossConnectivity.IsSupported)
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // Always lists the root address. OEMDownloadFolder only chooses which
                        // subfolder gets processed.
                        var ServerList = await DownUploadClass.GetListOfFilesOnServer();

                        if (ServerList == null)
                        {
                            return;
                        }

                        var Device_DFUPath = StaticPaths.InternalDFU_Path;
                        // Only bare file names are kept, for comparison with server names. If
                        // InternalDFU_Path is unset, GetFiles throws and the outer catch ends the
                        // pass.
                        var FilePathsOnDevice = Directory.GetFiles(Device_DFUPath).ToList();
                        var FilesOnDevice = new List<string>();

                        FilePathsOnDevice.ForEach(file =>
                        {
                            FilesOnDevice.Add(Path.GetFileName(file));
                        });

                        List<DirectoryItem> ListOfFilesToDownload = new List<DirectoryItem>();

                        // Top-level server directories are examined at the same time. Plain files
                        // in the root are ignored.
                        await Task.WhenAll(ServerList.Select(async x =>
                            {
                                if (x.IsDirectory)
                                {
                                    var reConstruct_OEMFolder = x.Name.Equals(Defines.FTPDevelopmentFolder);
                                    bool debugEnabled = false;

                                    if (reConstruct_OEMFolder && BluetoothLE.DebugHelper.IsDebugWindowAvailable)
                                    {
                                        debugEnabled = true;
                                    }

                                    // With OEMDownloadFolder set to "OEM_A", the folder "OEM_A" is
                                    // processed. "Development" is processed only when the debug
                                    // window is available. With a null OEMDownloadFolder, only the
                                    // development folder can match.
                                    if (x.Name.Equals(OEMDownloadFolder) | debugEnabled)
                                    {
                                        // Builds the subfolder address in the same trailing "//"
                                        // form as the root address.
                                        var FilesInDevelopmentFolder = await DownUploadClass.GetListOfFilesOnServer(Defines.FTPAdress + x.Name + "//");
                                        if (FilesInDevelopmentFolder != null)
                                        {
                                            await Task.WhenAll(FilesInDevelopmentFolder.Select(async file =>
                                            {
                                                if (file.IsDirectory == false)
                                                {
                                                    // Files that are missing locally are fetched with
                                                    // FtpWebRequest, because false is passed.
                                                    if (!FilesOnDevice.Contains(file.Name))
                                                    {
                                                        await DownUploadClass.DownloadMultipleFilesWithoutUIAsync(file, StaticPaths.InternalDFU_Path, false);
                                                    }
                                                    else
                                                    {
                                                        var serverSize = file.FileSizeInByte;

                                                        try
                                                        {
                                                            // A size mismatch means the file is stale. For
                                                            // example, 20480 bytes on the server against 10240
                                                            // on the device triggers a delete and a new
                                                            // download, while equal sizes keep the local copy.
                                                            var DeviceSize = (int)new System.IO.FileInfo(System.IO.Path.Combine(Device_DFUPath, file.Name)).Length;

                                                            if (DeviceSize != serverSize)
                                                            {
                                                                System.IO.File.Delete(System.IO.Path.Combine(Device_DFUPath, file.Name));
                                                                await DownUploadClass.DownloadMultipleFilesWithoutUIAsync(file, StaticPaths.InternalDFU_Path, false);
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }));
                                        }

                                        if (ListOfFilesToDownload.Count > 0)
                                        {
                                            AllUpdatesChecked = true;
                                        }
                                        else
                                        {
                                            AllUpdatesChecked = true;
                                        }
                                    }
                                }
                            }));
                        // Set after every selected subfolder has been processed. Exceptions inside
                        // each file's work are caught, so one failing file does not stop the
                        // others.
                        AllUpdatesChecked = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In the DFU folder, groups zip files by their full path up to "_Rev" and keeps only the
        /// last one in sorted order. For example, "fw_Rev1.zip" and "fw_Rev2.zip" share the base
        /// "…/fw", so "fw_Rev1.zip" is deleted. A file without "_Rev" forms a group of its own and
        /// is always kept.
        /// </summary>
        public static void CleanupOldDFUFiles()
        {
            // StartsWith matches any extension that begins with ".zip".
            var files = Directory.GetFiles(StaticPaths.InternalDFU_Path).Where(path => Path.GetExtension(path).StartsWith(".zip"));
            List<string> FilesWithoutNumber = new List<string>();

            foreach (var file in files)
            {
                var FileName = TrimNameFromVersion(file);

                // Collects each distinct base name once, in order of first appearance.
                if (FilesWithoutNumber.Count() == 0)
                {
                    FilesWithoutNumber.Add(FileName);
                    continue;
                }

                if (!FilesWithoutNumber.Contains(FileName))
                {
                    FilesWithoutNumber.Add(FileName);
                    continue;
                }
            }

            foreach (var file in FilesWithoutNumber)
            {
                List<string> FilesToDelete = new List<string>();

                FilesToDelete = files.ToList().FindAll(name => TrimNameFromVersion(name) == file);
                FilesToDelete.Sort();

                // Every group holds at least the file its base name came from. Removing the last
                // sorted entry therefore always spares exactly one file per group.
                FilesToDelete.Remove(FilesToDelete.Last());

                if (FilesToDelete.Count() > 0)
                {
                    FilesToDelete.ForEach(del =>
                    {
                        System.IO.File.Delete(del);
                    });
                }
            }
        }

        /// <summary>
        /// True only for a non-empty name without a directory part, and never for "." or "..". For
        /// example, "fw.zip" passes, but "a/fw.zip" fails because GetFileName reduces it to
        /// "fw.zip".
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name == Path.GetFileName(name)
                && name != "."
                && name != "..";
        }

        /// <summary>
        /// Cuts at the first "_Rev". For example, "/d/fw_Rev3.zip" becomes "/d/fw". A value without
        /// "_Rev" comes back unchanged. The cut works on the full path, so a "_Rev" in a folder
        /// name cuts there.
        /// </summary>
        private static string TrimNameFromVersion(string Value)
        {
            int rev = Value.IndexOf("_Rev");
            if (rev < 0)
            {
                return Value;
            }

            string rev1 = Value.Substring(0, rev);

            return rev1;
        }

        #endregion Private Methods
    }
}
