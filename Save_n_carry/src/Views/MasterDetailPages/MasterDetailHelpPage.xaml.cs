/*
 * Code-behind for a Xamarin.Forms page whose constructor only builds its layout from compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailHelpPage : ContentPage
    {
        public MasterDetailHelpPage()
        {
            // Creates the XAML-declared elements; code touching them must run after this call.
            InitializeComponent();
        }
    }
}
