/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in paired XAML, compiled
 * ahead of time by the attribute below.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;
using System.Windows;
using Rg.Plugins.Popup.Services;
using ReactiveUI;
using Rg.Plugins.Popup.Enums;
using Save_n_carry.ViewModels;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        public SelectedMultiCopyItemListView()
        {
            // Builds the XAML-declared elements; named child fields stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
