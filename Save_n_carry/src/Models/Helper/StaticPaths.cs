/*
 * Resolves and holds the app's folders. CreatePathsForDevice must run before anything reads them:
 * it sets the internal DFU, config, debug, project and PDF folders. On platforms that still allow
 * external storage, it asks for storage permission and also sets public config, debug, project and
 * DFU folders. Each Public*_Path getter falls back to its internal counterpart while no public
 * folder is set, so callers can always use the public name. After the public project and DFU
 * folders are set, their files are copied into the internal ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

using Save_n_carry.Models.Project;

using Xamarin.Forms;

namespace Save_n_carry.Models.Helper
{
    public static class StaticPaths
    {
        #region Private Properties

        /// <summary>
        /// Shared by both import methods, so their copy loops never run at the same time.
        /// </summary>
        private static readonly object fileLock = new object();

        #endregion Private Properties

        #region Public Properties

        private static string publicDFU_Path;
        public static string InternalDFU_Path { get; private set; }

        public static string PublicDFU_Path
        {
            get
            {
                // IsNullOrWhiteSpace already covers null and empty. Any blank value falls back to
                // the internal folder.
                if (String.IsNullOrEmpty(publicDFU_Path) || String.IsNullOrWhiteSpace(publicDFU_Path))
                {
                    return InternalDFU_Path;
                }
                else
                {
                    return publicDFU_Path;
                }
            }

            private set
            {
                publicDFU_Path = value;
            }
        }

        private static string publicConfig_Path;
        public static string InternalConfig_Path { get; private set; }

        public static string PublicConfig_Path
        {
            get
            {
                if (String.IsNullOrEmpty(publicConfig_Path) || String.IsNullOrWhiteSpace(publicConfig_Path))
                {
                    return InternalConfig_Path;
                }
                else
                {
                    return publicConfig_Path;
                }
            }

            private set
            {
                publicConfig_Path = value;
            }
        }

        private static string publicDebug_Path;
        public static string InternalDebug_Path { get; private set; }

        public static string PublicDebug_Path
        {
            get
            {
                if (String.IsNullOrEmpty(publicDebug_Path) || String.IsNullOrWhiteSpace(publicDebug_Path))
                {
                    return InternalDebug_Path;
                }
                else
                {
                    return publicDebug_Path;
                }
            }

            private set
            {
                publicDebug_Path = value;
            }
        }

        private static string publicProject_Path;
        public static string InternalProject_Path { get; private set; }

        public static string PublicProject_Path
        {
            get
            {
                if (String.IsNullOrEmpty(publicProject_Path) || String.IsNullOrWhiteSpace(publicProject_Path))
                {
                    return InternalProject_Path;
                }
                else
                {
                    return publicProject_Path;
                }
            }

            private set
            {
                publicProject_Path = value;
            }
        }

        /// <summary>
        /// The PDF folder has no public counterpart.
        /// </summary>
        public static string InternalPDF_Path { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Internal folders are always set first. The early returns for iOS and Android SDK 29 and
        /// above leave the public fields unset, so every public getter returns the internal folder.
        /// </summary>
        public static async Task CreatePathsForDevice()
        {
            InternalDFU_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetInternalFolder($"DFU")).Path;

            // Only the config folder sits under an OEMModel.AppName subfolder.
            InternalConfig_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetInternalFolder(Path.Combine(OEMModel.AppName, "Config")))
                .Path;

            InternalDebug_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetInternalFolder($"Debug"))
                .Path;

            InternalProject_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetInternalFolder($"Projects"))
                .Path;

            InternalPDF_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetInternalFolder($"PDF"))
                .Path;

            if (Plugin.OS_Version.CrossOS_Version.Current.OS == Plugin.OS_Version.OSEnumClass.OSEnum.iOS)
            {
                //Other OS supports external storage location, IOS devices not
                return;
            }

            if (Plugin.OS_Version.CrossOS_Version.Current.OS == Plugin.OS_Version.OSEnumClass.OSEnum.Android)
            {
                if (Plugin.OS_Version.CrossOS_Version.Current.GetSDKVersionID >= 29)
                {
                    //Android 10 and above can not write to the external storage location
                    return;
                }
            }

            // If permission is denied, only the internal folders are used.
            var result = await PermissionClass.RequestStorageLocation();

            if (result == true)
            {
                await CreatePublicPaths();
            }
        }

        /// <summary>
        /// Each import is started right after its own public folder is set. Because the imports are
        /// async void and not awaited, they run alongside the next steps. If a GetPublicPath call
        /// fails, an alert is shown, and folders set before the failure keep their values.
        /// </summary>
        private static async Task CreatePublicPaths()
        {
            try
            {
                PublicConfig_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetPublicPath($"Config", OEMModel.AppName))
                    .Path;

                PublicDebug_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetPublicPath($"Debug", OEMModel.AppName))
                    .Path;

                PublicProject_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetPublicPath($"Projects", OEMModel.AppName))
                    .Path;

                ImportPublicProjectFiles();

                PublicDFU_Path = (await Plugin.FileSystem.CrossFileSystem.Current.GetPublicPath($"DFU", OEMModel.AppName))
                    .Path;

                ImportPublicDFUFiles();
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // DisplayAlert needs the UI thread, and this catch may run on another thread.
                    Application.Current.MainPage.DisplayAlert("Error access external storage", $"{ex.Message}", "Ok");
                });
            }
        }

        public static async void ImportPublicProjectFiles()
        {
            // When no public folder exists, the getter returns the internal one. Equality
            // therefore means there is nothing to import.
            if (PublicProject_Path.Equals(InternalProject_Path))
            {
                return;
            }

            if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) != PermissionStatus.Granted)
            {
                return;
            }

            // The await happens before the lock because C# does not allow await inside a lock
            // block.
            lock (fileLock)
            {
                try
                {
                    // Copies only the top-level files and overwrites same-named internal files.
                    // The first failed copy silently skips all the rest.
                    List<string> ExternalStorageFiles = Directory.GetFiles(PublicProject_Path).ToList();

                    foreach (var item in ExternalStorageFiles)
                    {
                        var sourcePath = item;
                        var destinationPath = Path.Combine(InternalProject_Path, Path.GetFileName(item));
                        File.Copy(sourcePath, destinationPath, true);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public static async void ImportPublicDFUFiles()
        {
            // Same check as the project import: a missing public DFU folder makes both paths
            // equal.
            if (PublicDFU_Path.Equals(InternalDFU_Path))
            {
                return;
            }

            if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) != PermissionStatus.Granted)
            {
                return;
            }

            lock (fileLock)
            {
                try
                {
                    // Files imported here join the internal DFU folder that the update check
                    // compares against server names and sizes.
                    List<string> ExternalStorageFiles = Directory.GetFiles(PublicDFU_Path).ToList();

                    foreach (var item in ExternalStorageFiles)
                    {
                        var sourcePath = item;
                        var destinationPath = Path.Combine(InternalDFU_Path, Path.GetFileName(item));
                        File.Copy(sourcePath, destinationPath, true);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion Public Methods
    }
}
