// PhoneHost, the phone's stand-in: the platform services that the Android head (005) gives the app, on this host.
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
    }
}
