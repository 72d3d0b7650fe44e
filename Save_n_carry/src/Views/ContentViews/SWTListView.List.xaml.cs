/*
 * Code-behind for a XAML content view whose constructor only builds the view from its compiled
 * markup.
 */
using Save_n_carry.ViewModels;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
        public SWTListView()
        {
            // Named elements declared in the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
