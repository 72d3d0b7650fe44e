/*
 * Code-behind for a project button view that only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectButtonView : ContentView
    {
        public ProjectButtonView()
        {
            InitializeComponent();
        }
    }
}
