/*
 * Code-behind for a reusable content view whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.NFCViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFCTransActionView : ContentView
    {

        public NFCTransActionView()
        {
            // Builds the XAML-defined children; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
