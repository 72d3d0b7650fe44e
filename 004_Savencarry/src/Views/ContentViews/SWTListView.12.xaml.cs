using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;
using ReactiveUI;
using System.Reactive.Linq;
using Syncfusion.SfPicker.XForms;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
    }

}
