/*
 * Builds a shareable content URI for a PDF stored in external storage, using the Android
 * FileProvider registered under the given authority.
 */
using Android.Net;
using AndroidX.Core.Content;
using Plugin.CurrentActivity;
using Java.IO;
using Save_n_carry.Interfaces;
using Save_n_carry.Models.Project;
using static Save_n_carry.Models.Project.OEMModel;
using System;
using Uri = Android.Net.Uri;

namespace Save_n_carry.Droid
{
  public class MyFileProviderClass : IFileProvider
  {
    public object GetUriWithFileProvider(string BundleID, string FileName, string ItemFolder)
    {
      // The resulting path is external storage, then AppName from the statically imported
      // OEMModel, then ItemFolder, then FileName with .pdf appended.
      string path = global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/" + AppName + "/" + ItemFolder;
      
      string filepath = null;

      filepath = path + "/" + FileName + ".pdf";

      var context = CrossCurrentActivity.Current.AppContext;
        
      
      File file = new File(filepath);
      // GetUriForFile throws if BundleID matches no configured provider authority or if the file
      // lies outside that provider's configured roots.
      Uri sharableURI = FileProvider.GetUriForFile(context, BundleID,file);
      return sharableURI;
    }
  }
}
