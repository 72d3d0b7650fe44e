// PhoneHost, the phone's stand-in: the command line. Commands come on standard input, one a line,
// typed or from a script: dotnet run --project stubs/PhoneHost [-- --home DIR] < script.txt
using System;
using System.IO;
using Xamarin.Forms;

namespace PhoneHost
{
    static class Program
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
        static Application StartApp()
        {
            throw new NotSupportedException("The app's start is not written yet; until then an app runs through Phone.Run.");
        }
    }
}
