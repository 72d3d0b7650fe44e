/*
 * Shows DebugHelper's debug output in a list that follows its static events. A filter change swaps
 * the list's ItemsSource for a filtered view. A new item scrolls the list to that item on the main
 * thread, with ListIsRefreshingEvent raised before and after. Only the most recently constructed
 * view stays subscribed.
 */
using System;
using System.Linq;
using Save_n_carry.Models.BluetoothLE;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebugView : ContentView
    {
        /// <summary>
        /// Raised with a boxed bool as sender, true before the scroll and false after, and always
        /// with EventArgs.Empty.
        /// </summary>
        public static event EventHandler ListIsRefreshingEvent;

        // The most recently created view; its handlers are the ones attached to the static events.
        private static DebugView activeView;

        public DebugView()
        {
            InitializeComponent();
            // Detach the previously created view so the static events no longer hold it.
            if (activeView != null)
            {
                DebugHelper.NewDebugItemAddedEvent -= activeView.NewItemAddedEvent;
                DebugHelper.FilterEventChanged -= activeView.FilterEvent;
            }
            activeView = this;
            // Removing before adding keeps this instance from ever holding two subscriptions to
            // the same event.
            DebugHelper.NewDebugItemAddedEvent -= NewItemAddedEvent;
            DebugHelper.NewDebugItemAddedEvent += NewItemAddedEvent;
            DebugHelper.FilterEventChanged -= FilterEvent;
            DebugHelper.FilterEventChanged += FilterEvent;
        }

        void FilterEvent(object sender,EventArgs e)
        {
            // With no sender there is no filter to read, so the list keeps its current source.
            if (sender is null) { return; }
            DebugFilter Filter = (DebugFilter)sender;
            switch (Filter.EnumFilter)
            {
                case DebugHelper.DebugFilterEnum.en_ErroCodes:
                    // Error entries are recognised only by their red text colour.
                    DebugList.ItemsSource = DebugHelper.DebugOutputList.Where(error => error.TextColor == Color.Red);
                    break;

                case DebugHelper.DebugFilterEnum.en_UserFilter:
                    // The query is lazy, so it is evaluated when the list enumerates it, and
                    // string.Contains matches case-sensitively.
                    DebugList.ItemsSource = DebugHelper.DebugOutputList.Where(Text => Text.OutputText.Contains(Filter.FilterText));
                    break;

                // Any other filter value shows the unfiltered output list.
                default:
                    DebugList.ItemsSource = DebugHelper.DebugOutputList;
                    break;
            }
        }

        void NewItemAddedEvent(object sender, EventArgs e)
        {
            // The body changes UI controls, so it is queued onto the main thread.
            Device.BeginInvokeOnMainThread(new Action(() =>
            {
                DebugList.IsRefreshing = true;
                ListIsRefreshingEvent?.Invoke(true, EventArgs.Empty);

                // The event's sender is taken as the new item and scrolled into view at the end
                // position.
                DebugList.ScrollTo(sender, ScrollToPosition.End, true);

                DebugList.IsRefreshing = false;
                ListIsRefreshingEvent?.Invoke(false, EventArgs.Empty);
            }));
        }
    }
}
