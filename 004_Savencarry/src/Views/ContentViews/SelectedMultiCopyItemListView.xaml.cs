using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;
using System.Windows;
using Rg.Plugins.Popup.Services;
using ReactiveUI;
using Rg.Plugins.Popup.Enums;
using Save_n_carry.Services;
using Save_n_carry.SQLite;
using Save_n_carry.Utility;
using Save_n_carry.ViewModels;
using Save_n_carry.Views.ChildPages;
using Save_n_carry.Views.ContentViews.CustomPopupViews;
using Save_n_carry.Views.ContentViews.SelectItemListViews;
using Save_n_carry.Views.MainChildPages;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        /// <summary>
        /// Code-behind for a ContentView whose layout comes from its paired XAML file;
        /// XamlCompilation(Compile) makes that XAML compile at build time rather than load at
        /// runtime.
        /// </summary>
        public SelectedMultiCopyItemListView()
        {
            // Builds the XAML-defined children; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
