/*
 * Content view whose XAML is compiled at build time; construction only loads the declared layout.
 */
using Save_n_carry.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
        public SWTListView()
        {
            // Creates the XAML-declared children; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
