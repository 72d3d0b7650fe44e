/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time and
 * loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SC_OPMode : ContentView
    {
        public SC_OPMode()
        {
            InitializeComponent();
        }
    }
}
