// Written for this repo in place of the maker's FileSystem plugin (not in the repo), rebuilt from its callers.
// Everything lives under one root folder, the phone's app-data folder: the environment variable
// SAVE_N_CARRY_HOME when set, else <LocalApplicationData>/Save_n_carry.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FileSystem.Abstractions;

namespace Plugin.FileSystem
{
    public static class CrossFileSystem
    {
        public static bool IsSupported => true;

        public static FileSystemImplementation Current { get; } = new FileSystemImplementation();
    }

    public class FileSystemImplementation
    {
        /// <summary>
        /// The app-data folder, read on every call so a host can set it before the app starts.
        /// </summary>
        public static string Root
        {
            get
            {
                string home = Environment.GetEnvironmentVariable("SAVE_N_CARRY_HOME");
                return string.IsNullOrEmpty(home)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Save_n_carry")
                    : home;
            }
        }

        /// <summary>
        /// The app's own folder of that name (a relative path such as "Projects" or
        /// "AppName/Config"), created when missing.
        /// </summary>
        public Task<FileSystemItem> GetInternalFolder(string name)
        {
            return Task.FromResult(CreateFolder(Path.Combine(Root, name)));
        }

        /// <summary>
        /// The app's folder in the storage other apps and the user can see as well:
        /// Public/&lt;appName&gt;/&lt;sub&gt; under the root, created when missing.
        /// </summary>
        public Task<FileSystemItem> GetPublicPath(string sub, string appName)
        {
            return Task.FromResult(CreateFolder(Path.Combine(Root, "Public", appName, sub)));
        }

        /// <summary>
        /// Writes text to folder/file (folder is a full path): appended when append is set, else
        /// written as the whole content where the file is new or overwrite is set.
        /// </summary>
        public Task WriteInternalFile(string folder, string file, string text, bool overwrite = false, bool append = false)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, file);
            if (append)
                File.AppendAllText(path, text);
            else if (overwrite || !File.Exists(path))
                File.WriteAllText(path, text);
            return Task.CompletedTask;
        }

        /// <summary>
        /// On Android, the file the app's current project is kept in. The app asks for it only on
        /// Android; what it names cannot be told from the app, and this machine is not Android.
        /// </summary>
        public FileSystemItem GetGetCurrentProjectDataFile()
        {
            throw new NotSupportedException("The current project data file exists on Android only.");
        }

        /// <summary>
        /// Copies the bundled postcode databases (Astrolocations/*.db beside the app's files, the
        /// stand-in's app package) into Astrolocations under getAstrolocationsPath. The folder
        /// is created even when nothing is bundled.
        /// </summary>
        public void copyDataBase(string appName)
        {
            string target = Directory.CreateDirectory(Path.Combine(getAstrolocationsPath(string.Empty, appName), "Astrolocations")).FullName;
            string bundled = Path.Combine(AppContext.BaseDirectory, "Astrolocations");
            if (!Directory.Exists(bundled))
                return;
            foreach (string file in Directory.GetFiles(bundled, "*.db"))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
        }

        /// <summary>
        /// The folder that holds Astrolocations/, the root followed by sub.
        /// </summary>
        public string getAstrolocationsPath(string sub, string appName)
        {
            return Root + sub;
        }

        /// <summary>
        /// The root followed by sub, e.g. "/Projects/" gives the internal Projects folder with a
        /// trailing separator, to which the caller appends a file name.
        /// </summary>
        public string getPath(string sub, string appName)
        {
            return Root + sub;
        }

        public void deleteProject(string path)
        {
            File.Delete(path);
        }

        private static FileSystemItem CreateFolder(string path)
        {
            return new FileSystemItem(Directory.CreateDirectory(path).FullName);
        }
    }
}
