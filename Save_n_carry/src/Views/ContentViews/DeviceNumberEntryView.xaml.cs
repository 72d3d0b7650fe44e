/*
 * Code-behind for a build-time compiled XAML view; constructing it creates the controls that its
 * markup defines.
 */
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceNumberEntryView
    {
        public DeviceNumberEntryView()
        {
            InitializeComponent();
        }
    }
}
