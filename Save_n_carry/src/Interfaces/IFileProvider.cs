using System;
using System.Reactive.Linq;

namespace Save_n_carry.Interfaces
{
    public interface IFileProvider
    {
        /// <summary>
        /// Get a formattet path to a file
        /// </summary>
        /// <param name="BundleID">Package/BundleID</param>
        /// <param name="FilePath">local path to file</param>
        /// <param name="ItemFolder">Folder inside file_paths.xml</param>
        /// <returns>URI or Nsurl</returns>
        Object GetUriWithFileProvider(String BundleID, String FilePath, String ItemFolder);
    }
}
