/*
 * Reusable Xamarin.Forms content view whose layout is defined entirely in its XAML, compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class CycleView2 : ContentView
    {
        public CycleView2 ()
        {
            // Builds the XAML-defined children; they do not exist until this call runs.
            InitializeComponent ();
        }
    }
}
