// Stand-in for Rg.Plugins.Popup in this build: keeps the popup stack and sends the pages their
// appearing and disappearing; nothing is drawn or animated.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation : IPopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> popupStack = new List<PopupPage>();

        /// <summary>
        /// A live view: a caller holding it sees later pushes and pops.
        /// </summary>
        public IReadOnlyList<PopupPage> PopupStack { get; }

        PopupNavigation()
        {
            PopupStack = popupStack.AsReadOnly();
        }

        /// <summary>
        /// Runs on the main thread, like all UI work; callers push from background tasks too.
        /// The page gets the main page as parent, so its resource lookups reach App's resources.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                page.Parent = Application.Current.MainPage;
                popupStack.Add(page);
                page.SendAppearing();
            });
        }

        /// <summary>
        /// Closes the popup on top; fails when no popup is open.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                if (popupStack.Count == 0)
                    throw new InvalidOperationException("No popup is open.");

                Remove(popupStack[popupStack.Count - 1]);
            });
        }

        /// <summary>
        /// Closes every open popup, top first.
        /// </summary>
        public Task PopAllAsync(bool animate = true)
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                while (popupStack.Count > 0)
                    Remove(popupStack[popupStack.Count - 1]);
            });
        }

        void Remove(PopupPage page)
        {
            popupStack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
        }
    }
}
