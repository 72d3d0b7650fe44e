// PhoneHost, the phone's stand-in: the command line. Commands come on standard input, one a line,
// typed or from a script: dotnet run --project stubs/PhoneHost [-- --home DIR] < script.txt
using System;
using System.IO;
using Plugin.BLE_ProductDefines;
using Plugin.NFC;
using Plugin.OS_Version;
using Save_n_carry;
using Save_n_carry.Interfaces;
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace PhoneHost
{
    public static class Program
    {
        /// <summary>
        /// --home DIR names the folder of the app's files (default: phone-home here).
        /// </summary>
        static void Main(string[] args)
        {
            string home = "phone-home";
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--home")
                    home = args[i + 1];
            Environment.SetEnvironmentVariable(Phone.HomeVariable, Directory.CreateDirectory(home).FullName);
            Phone.Run(StartApp, Console.In, Console.Out);
        }

        // ===== StartApp: the app's start, what Android's MainActivity.OnCreate does, then new App(). =====
        public static Application StartApp()
        {
            new OEMModel(BLEProductDefines.en_oem_id.OBDAREX);

            if (Clocks.AvailableClocks.Count == 0)
            {
                Plugin.Clocks.Clocks.Generate_Clock_Lists();
                Clocks.SetNewClockList(Plugin.Clocks.Clocks.HM_SC_List);
            }

            Rg.Plugins.Popup.Popup.Init();
            CrossNFC.Current = Phone.Reader;
            DependencyService.Register<ICloseApplication, AndroidServices.CloseApp>();
            DependencyService.Register<IKeyboardHelper, AndroidServices.KeyboardHelper>();
            DependencyService.Register<IFileProvider, AndroidServices.FileProvider>();

            App app = new App();
            // The phone's radio is Android's: the app names its devices by their MAC address.
            OEMModel.AppOs = OSEnumClass.OSEnum.Android;
            return app;
        }
    }
}
