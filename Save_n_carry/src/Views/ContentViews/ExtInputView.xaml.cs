/*
 * A content view that re-raises a tapped list entry through a static event, passing the entry as
 * the sender.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtInputView : ContentView
    {
        /// <summary>
        /// Static, so every subscriber receives taps from every instance of this view.
        /// </summary>
        public static event EventHandler ListViewITemTappedEvent;

        public ExtInputView()
        {
            InitializeComponent();
        }

        private void GroupedExtInputList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Throws InvalidCastException if the tapped item is of any other type.
            Save_n_carry.Models.BaseClasses.Properties.ExtInputView extInputChannel = (Save_n_carry.Models.BaseClasses.Properties.ExtInputView)e.Item;

            ListViewITemTappedEvent?.Invoke(extInputChannel, EventArgs.Empty);
        }
    }
}
