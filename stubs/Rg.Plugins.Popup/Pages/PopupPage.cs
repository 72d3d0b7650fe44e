// Stand-in for Rg.Plugins.Popup in this build: a page shown above the navigation stack.
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// Kept for the caller; nothing runs it, there is no renderer.
        /// </summary>
        public IPopupAnimation Animation { get; set; }

        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        /// <summary>
        /// Return false to keep the popup open when its background is tapped.
        /// </summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }
    }
}
