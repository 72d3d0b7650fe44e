/*
 * Loads the page's compiled XAML markup and binds it to a new project menu view model.
 */
using Save_n_carry.ViewModels.MasterDetailPages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectMenuPage : ContentPage
    {
        public ProjectMenuPage()
        {
            InitializeComponent();

            // Each page instance gets its own view model, which the markup's bindings resolve
            // against.
            BindingContext = new MasterDetailProjectMenuViewModel();
        }
    }
}
