/*
 * Main Android activity that starts the Forms app, accepts .cldx files and handles NFC foreground
 * dispatch. OnCreate sets the OEM, fills the clock list when it is empty, and initialises the
 * plugins and Forms before building App. It then imports a file if the activity was launched by a
 * view intent, and finally loads the app. OnResume turns on foreground dispatch so tags reach this
 * running activity through OnNewIntent, which passes them to the NFC plugin; OnPause stops
 * listening and turns dispatch off again.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Plugin.BLE_ProductDefines;
using Plugin.BluetoothLE;
using Plugin.CrossPlatformTintedImage.Android;
using Plugin.CurrentActivity;
using Plugin.NFC;
using Plugin.Permissions;
using Rg.Plugins.Popup;
using Save_n_carry.Models.Project;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Platform.Android;
using static Save_n_carry.Models.Project.OEMModel;
using Application = Xamarin.Forms.Application;

namespace Save_n_carry.Droid
{
  // Android path pattern matching does not backtrack, so a plain .*\\.cldx pattern can miss paths
  // that contain earlier dots. Each scheme and type pair is therefore listed four times, with zero
  // to three extra .*\\. segments, for content URIs of type application/cldx or
  // application/octet-stream and for file URIs of any type.
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/cldx",
    DataPathPattern = ".*\\..*\\..*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/cldx",
    DataPathPattern = ".*\\..*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "file",
    DataMimeType = "*/*",
    DataPathPattern = ".*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/cldx",
    DataPathPattern = ".*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "file",
    DataMimeType = "*/*",
    DataPathPattern = ".*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "file",
    DataMimeType = "*/*",
    DataPathPattern = ".*\\..*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "file",
    DataMimeType = "*/*",
    DataPathPattern = ".*\\..*\\..*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/octet-stream",
    DataPathPattern = ".*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/cldx",
    DataPathPattern = ".*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/octet-stream",
    DataPathPattern = ".*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/octet-stream",
    DataPathPattern = ".*\\..*\\..*\\.cldx")]
  [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = ContentResolver.SchemeContent,
    DataMimeType = "application/octet-stream",
    DataPathPattern = ".*\\..*\\..*\\..*\\.cldx")]
  [Activity(Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
  public class MainActivity : FormsAppCompatActivity
  {
    public event EventHandler OnPauseEvent;

    protected override void OnCreate(Bundle bundle)
    {
      // The handler is subscribed first, so exceptions raised during the rest of start-up also
      // reach it.
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      // Both layout resources must be set before base.OnCreate, because the Forms activity builds
      // its tab bar and toolbar from them.
      FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
      FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

      base.OnCreate(bundle);

      // The new OEMModel instance is not kept, so any effect of this line comes from its
      // constructor.
      new OEMModel(BLEProductDefines.en_oem_id.OBDAREX);

      // The clock lists are generated only while the shared list is empty, so a recreated activity
      // does not rebuild or duplicate them.
      if (Models.Project.Clocks.AvailableClocks.Count == 0)
      {
        Plugin.Clocks.Clocks.Generate_Clock_Lists();
        Models.Project.Clocks.SetNewClockList(Plugin.Clocks.Clocks.HM_SC_List);
      }

      // The application context outlives this activity, so keeping it in a static field does not
      // hold on to one activity instance.
      OEMModel.myContext = global::Android.App.Application.Context;

      // CurrentActivity has to be initialised before the import, keyboard and toolbar helpers read
      // CrossCurrentActivity, and Forms.Init has to run before new App().
      CrossCurrentActivity.Current.Init(this, bundle);
      Popup.Init(this, bundle); //PopUpNavigation
      global::Xamarin.Forms.Forms.Init(this, bundle);
      TintedImageRenderer.Init();

      CrossNFC.Init(this);

      Application app = new App();
      var action = Intent.Action;
      var type = Intent.Type;
      // When the activity is launched through one of the view intent filters, the file is imported
      // before the app loads, and the application context is used to read the content URI.
      if (Intent.ActionView.Equals(action))
      {
        ImportCLDxProject import = new ImportCLDxProject();
        import.ImportCLDxAndOpenProject(Intent, ApplicationContext);
      }

      // This replaces the AdjustResize declared in the Activity attribute, so the window pans to
      // make room for the keyboard instead of resizing.
      Application.Current.On<global::Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Pan);

      //Switching between Keyboard reluctant and pan!
      LoadApplication(app);
    }

    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {}

    // The result is forwarded to the permissions plugin so its pending permission requests can
    // complete.
    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
    {
      base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
      PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    // Because the pending intent uses SingleTop, discovered tags arrive here instead of creating a
    // new activity. Exceptions from the base call or the NFC plugin are swallowed.
    protected override void OnNewIntent(Intent intent)
    {
      try
      {
        base.OnNewIntent(intent);
        CrossNFC.OnNewIntent(intent);
      }
      catch (Exception) { }
    }

    protected override void OnResume()
    {
      // The pending intent targets this activity's own class with SingleTop, so a discovered tag
      // is delivered to the running instance.
      var tagDetected = new Intent(this.BaseContext, this.BaseContext.GetType()).AddFlags(ActivityFlags.SingleTop);
      var pendingIntent = PendingIntent.GetActivity(this.BaseContext, 0, tagDetected, 0);
      // The filters match NDEF messages of any MIME type and any tag discovery; null is passed for
      // the tech lists.
      var ndefDetected = new IntentFilter(global::Android.Nfc.NfcAdapter.ActionNdefDiscovered);
      ndefDetected.AddDataType("*/*");

      var techDetected = new IntentFilter(global::Android.Nfc.NfcAdapter.ActionTagDiscovered);
      techDetected.AddCategory(global::Android.Content.Intent.CategoryDefault);

      var intentFilter = new[] { ndefDetected, techDetected };

      var nfc = global::Android.Nfc.NfcAdapter.GetDefaultAdapter(this.BaseContext);
      // On devices without NFC the adapter is null, so dispatch is skipped and the plugin receives
      // a null adapter.
      nfc?.EnableForegroundDispatch(this, pendingIntent, intentFilter, null);
      CrossNFC.Current.AndroidNFCAdapter = nfc;
      System.Console.WriteLine("***************** Enabling ForeGroundDispatch **********************\n");
      base.OnResume();
    }

    // Android requires foreground dispatch to be disabled while the activity is still resumed, so
    // this happens before base.OnPause.
    protected override void OnPause()
    {
      CrossNFC.Current.StopListening();
      System.Console.WriteLine("********************************** Stopping ForegroundDispatch **********************************\n");
      global::Android.Nfc.NfcAdapter nfc;
      if ((nfc = global::Android.Nfc.NfcAdapter.GetDefaultAdapter(this.BaseContext)) != null)
        nfc.DisableForegroundDispatch(this);
      base.OnPause();
    }
  }
}
