/*
 * Code-behind for a content view whose layout is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CycleView4 : ContentView
    {
        public CycleView4()
        {
            // Builds the children declared in XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
