using Save_n_carry.Models.TemplateSelector;
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    // Stand-in for the resources of the lost SWTListView.xaml: its template selector over the row
    // builders of the other pieces, which SWTListView.List.xaml's list takes as its ItemTemplate.
    public partial class SWTListView : ContentView
    {
        private sealed partial class ImpulsRowTemplate
        {
            internal object[] parentValues;
        }

        /// <summary>
        /// Runs before InitializeComponent, so the list's StaticResource finds the selector. Each
        /// view kind gets a row that shows the fields SWTToUIConverter fills for it; all but the
        /// SC18/13 easy, pulse and date rows also offer MultiCopy.
        /// </summary>
        private void LoadResources()
        {
            var impulsView = new DataTemplate(new ImpulsRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            var typeView = new DataTemplate(CreateItemCell);
            var dateView = new DataTemplate(LoadSchaltzeitItemTemplate);

            Resources = new ResourceDictionary();
            // CreateItemCell takes the converter from this view's own resources.
            Resources.Add("colorconverter", Application.Current.Resources["colorconverter"]);
            Resources.Add("listViewTemplateSelector", new ListViewTemplateSelector
            {
                DefaultView = typeView,
                SC1813EasyView = new DataTemplate(LoadItemCell),
                PermanentView = typeView,
                DefaultImpulsView = impulsView,
                ZusatzImpulsView = impulsView,
                AktivierungView = dateView,
                AktivierungView_Year = dateView,
                ZusatzView = typeView,
                AstroView = typeView,
                ExtraView = typeView,
                RCView = typeView,
                SPDefaultView = dateView,
                SPImpulsView = dateView
            });
        }
    }
}
