/*
 * A Xamarin.Forms view whose layout comes from XAML compiled at build time; the code-behind adds
 * no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Save_n_carry.Models.CommandParameter;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteSCView : ContentView
    {
        public RemoteSCView()
        {
            // Builds the child elements declared in XAML; named elements are null until this call
            // runs.
            InitializeComponent();
        }
    }
}
