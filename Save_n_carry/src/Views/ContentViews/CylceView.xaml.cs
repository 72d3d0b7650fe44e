/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
namespace Save_n_carry.Views.ContentViews
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CylceView : global::Xamarin.Forms.ContentView
    {
        public CylceView()
        {
            // Creates the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
