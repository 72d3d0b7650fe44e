/*
 * Holds the connection settings and the listing record type shared by the download code. The FTP
 * user and address are read from environment variables on every access and fall back to built-in
 * values when a variable is unset. DirectoryItem is filled by the FTP directory parser, and its
 * AbsolutePath is the URI that the downloads request.
 */
using System;
using System.Collections.Generic;

namespace Save_n_carry.Models.DownUpload
{
    public static class Defines
    {
        #region Public Properties
        public struct DirectoryItem
        {
            #region Public Properties

            public string AbsolutePath
            {
                get
                {
                    return $"{BaseUri}{Name}";
                }
            }

            public Uri BaseUri;
            public DateTime DateCreated;
            public int FileSizeInByte;
            public bool IsDirectory;
            public string Name;

            public List<DirectoryItem> Items;

            #endregion
        }

        /// <summary>
        /// Username and Password are both null, so the WebClient downloads skip their credential
        /// step.
        /// </summary>
        public static string Username { get; } = null;

        public static string FTPUsername => Environment.GetEnvironmentVariable("SAVE_N_CARRY_FTP_USER") ?? "<ftp-username>";

        /// <summary>
        /// The download server; the setting SAVE_N_CARRY_FTP (an ftp:// address ending in "//") points it elsewhere,
        /// SAVE_N_CARRY_FTP_USER names its user (e.g. anonymous).
        /// </summary>
        public static string FTPAdress => Environment.GetEnvironmentVariable("SAVE_N_CARRY_FTP") ?? "ftp://www.downloads.example//";

        /// <summary>
        /// This folder name is only processed during update checks when the debug window is
        /// available.
        /// </summary>
        public static string FTPDevelopmentFolder { get; } = "Development";

        public static string Password { get; } = null;

        public static string FTPPassword { get; } = "<ftp-password>";

        #endregion Public Properties
    }
}
