/*
 * Code-behind for a XAML-defined content view, which only builds its layout from compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteProjectToolbar : ContentView
    {
        public RemoteProjectToolbar()
        {
            // Builds the XAML-declared children; they stay null until this runs.
            InitializeComponent ();
        }
    }
}
