/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.NFCViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFCDescriptionView : ContentView
    {
        public NFCDescriptionView()
        {
            // Builds the XAML-declared children; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
