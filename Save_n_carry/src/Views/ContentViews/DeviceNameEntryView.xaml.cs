/*
 * Code-behind for a XAML content view that is compiled at build time; its constructor only loads
 * the markup.
 */
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceNameEntryView
    {
        public DeviceNameEntryView()
        {
            InitializeComponent();
        }
    }
}
