/*
 * Code-behind for a Xamarin.Forms view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummerwinterView : ContentView
    {

        public SummerwinterView()
        {
            // Builds the XAML-defined element tree; named elements are null until this runs.
            InitializeComponent();
        }

        
    }
}
