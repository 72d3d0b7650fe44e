/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Save_n_carry.ViewModels;
using Save_n_carry.Models;
using Xamarin.Forms.Xaml;
using Plugin.BLE_ProductDefines;
using BLE_Commands;
using Save_n_carry.Interfaces;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomBarView : ContentView
    {        
        public BottomBarView()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();          
        }
    }
}
