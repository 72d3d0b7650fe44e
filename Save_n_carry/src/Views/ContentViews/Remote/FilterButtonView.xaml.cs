/*
 * Code-behind for a content view whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews.Remote {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterButtonView : ContentView {
        public FilterButtonView() {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
