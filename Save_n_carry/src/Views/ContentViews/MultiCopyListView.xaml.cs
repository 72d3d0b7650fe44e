/*
 * Code-behind for a XAML content view that adds no behaviour beyond loading its layout.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    // Attribut XamlCompilation für Laufzeit (performance)
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
        #region Konstruktor
        public MultiCopyListView()
        {
            // Builds the compiled XAML layout; any named elements are null before this call.
            InitializeComponent();
        }
        #endregion
    }
}
