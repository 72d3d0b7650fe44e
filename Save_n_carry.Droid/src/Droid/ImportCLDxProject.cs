/*
 * Copies a .cldx file delivered by a view intent into the app's internal project folder, then
 * passes it on to be checked and opened. The intent's URI is kept in a static property and the
 * copy gets a timestamped name. If the project path is not yet known, the method starts creating
 * the device paths and waits until a path appears or that task ends.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Util;
using Android.Widget;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using static Save_n_carry.Models.Project.OEMModel;
using Stream = System.IO.Stream;
using Uri = Android.Net.Uri;

namespace Save_n_carry.Droid
{
  public class ImportCLDxProject
  {
    #region Public Properties

    public static Uri AndroidUri
    {
      get;
      set;
    }

    #endregion

    #region Public Functions

    public void ImportCLDxAndOpenProject(Intent intent, Context context)
    {
      List<ListWith2Strings> list = new List<ListWith2Strings>();
      var data = intent.Data;

      AndroidUri = data;

      // ImportFileName is not declared in this class; it comes through the static import of
      // OEMModel. The name is built from a two-digit year, month and day, then
      // hours:minutes:seconds, and CheckAndOpen receives the same name.
      ImportFileName = "Import" + DateTime.Now.ToString("yy.MM.dd-HH:mm:ss") + ".cldx";

      Stream stream = context.ContentResolver.OpenInputStream(data);

      string path = StaticPaths.InternalProject_Path;

      if (path == null)
      {
        var task = Task.Run(async () => { await StaticPaths.CreatePathsForDevice(); });
        // The spin blocks the calling thread. It stops either when the path is set or when the
        // task completes, so a failed path creation cannot hold the thread forever.
        System.Threading.SpinWait.SpinUntil(() => StaticPaths.InternalProject_Path != null || task.IsCompleted);

        path = StaticPaths.InternalProject_Path;

        // If the path is still null, the user sees a toast and nothing is copied or opened.
        if (path == null)
        {
          Toast.MakeText(context, "Path == null", ToastLength.Long).Show();
          return;
        }
      }

      string pathforImport = Path.Combine(path, ImportFileName);

      using (var dstStream = System.IO.File.OpenWrite(pathforImport))
      {
        stream.CopyTo(dstStream);
      }

      // Opening happens only after the using block has closed the written file.
      new CheckImportedProjectAndOpen().CheckAndOpen(ImportFileName);
    }
    #endregion
  }
}
