// Written for this repo (the view was missing): code-behind of DeviceNumberEntryPage.xaml.
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceNumberEntryPage : ContentView
    {
        public DeviceNumberEntryPage()
        {
            // Sets no BindingContext, so all bindings use the one inherited from its parent.
            InitializeComponent();
        }
    }
}
