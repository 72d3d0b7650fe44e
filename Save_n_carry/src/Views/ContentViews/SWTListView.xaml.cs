/*
 * Backs a Xamarin.Forms content view whose layout is built from compiled XAML, adding no logic
 * beyond construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.Models.Converter;
using ReactiveUI;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
        public SWTListView()
        {
            // Builds the elements declared in the XAML, so it must run before any code touches
            // them.
            InitializeComponent();
        }
    }
}
