/*
 * Code-behind for a content view whose layout comes entirely from its compiled XAML.
 */
using Plugin.BluetoothLE;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using System.Reactive.Disposables;


namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteRCView : ContentView
    {
        public RemoteRCView()
        {
            // Builds the XAML elements; it must run before any code that uses them.
            InitializeComponent();
        }
    }
}
