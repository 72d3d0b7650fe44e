// PhoneHost, the phone's stand-in: the platform services that the Android head (005) gives the app, on this host.
using System;
using System.IO;
using Save_n_carry.Interfaces;
using Xamarin.Forms;

namespace PhoneHost
{
    static class AndroidServices
    {
        /// <summary>
        /// Closing the app ends the host's run, as closing the activity does on the phone.
        /// </summary>
        public class CloseApp : ICloseApplication
        {
            public void closeApplication() => Device.PlatformServices.QuitApplication();
        }

        /// <summary>
        /// The host types into entries directly: there is no soft keyboard to hide.
        /// </summary>
        public class KeyboardHelper : IKeyboardHelper
        {
            public void HideKeyboard()
            {
            }
        }

        /// <summary>
        /// Android's file provider makes a file readable for other apps under a content URI; on this host the file
        /// is copied to the outbox, the folder the setting SAVE_N_CARRY_OUTBOX names (else Outbox in the app's
        /// home), and its URI is the copy's, which the phone then opens.
        /// </summary>
        public class FileProvider : IFileProvider
        {
            public object GetUriWithFileProvider(string BundleID, string FilePath, string ItemFolder)
            {
                string outbox = Environment.GetEnvironmentVariable("SAVE_N_CARRY_OUTBOX") ?? Path.Combine(Environment.GetEnvironmentVariable(Phone.HomeVariable), "Outbox");
                string shared = Path.Combine(Directory.CreateDirectory(outbox).FullName, Path.GetFileName(FilePath));
                File.Copy(FilePath, shared, true);
                return new Uri(shared);
            }
        }
    }
}
