using Syncfusion.ListView.XForms;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms.Control;
using Save_n_carry.Models.UI;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
	}
}
