/*
 * Code-behind for a Xamarin.Forms content view whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteClimateView : ContentView
    {
        public RemoteClimateView()
        {
            // Builds the XAML-declared elements; named children are null until this runs.
            InitializeComponent();
        }
    }
}
