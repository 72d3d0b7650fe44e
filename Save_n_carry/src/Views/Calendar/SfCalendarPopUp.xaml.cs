/*
 * Shows a compiled-XAML popup page that binds to the SchaltzeitPage passed in.
 */
using Rg.Plugins.Popup.Pages;
using Save_n_carry.Models.CommandParameter;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.Calendar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SfCalendarPopUp : PopupPage
    {
        public SfCalendarPopUp(SchaltzeitPage page)
        {
            InitializeComponent();
            // XAML bindings in this popup resolve against the passed page's properties.
            this.BindingContext = page;
        }
    }
}
