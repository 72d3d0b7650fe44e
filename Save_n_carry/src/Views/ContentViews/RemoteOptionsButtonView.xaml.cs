/*
 * Code-behind for a content view that only loads its XAML-defined layout when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteOptionsButtonView : ContentView
    {
        public RemoteOptionsButtonView()
        {
            InitializeComponent();

        }
    }
}
