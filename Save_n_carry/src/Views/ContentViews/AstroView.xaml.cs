/*
 * Code-behind for a Xamarin.Forms content view that only loads its compiled XAML layout.
 */
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AstroView : ContentView
    {
        public AstroView()
        {
            // Creates the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }

    }
}
