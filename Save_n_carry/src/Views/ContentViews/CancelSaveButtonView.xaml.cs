/*
 * Code-behind for a content view whose layout is compiled from XAML at build time and loaded by
 * the constructor.
 */
using Save_n_carry.Models.CommandParameter;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelSaveButtonView : ContentView
    {
        public CancelSaveButtonView()
        {
            InitializeComponent();
        }
    }
}
