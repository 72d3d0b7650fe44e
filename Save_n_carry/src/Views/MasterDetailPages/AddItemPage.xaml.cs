/*
 * Code-behind for a content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddItemPage : ContentView
    {
        public AddItemPage()
        {
            // Builds the XAML-declared elements; they don't exist before this call.
            InitializeComponent();
        }
    }
}
