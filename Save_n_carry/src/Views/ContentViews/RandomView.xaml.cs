/*
 * Code-behind for a content view that only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RandomView : ContentView
    {
        public RandomView()
        {
            InitializeComponent();
        }
    }
}
