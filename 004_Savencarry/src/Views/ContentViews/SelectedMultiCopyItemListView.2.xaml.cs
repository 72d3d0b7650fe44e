using AppLanguages;
using BLE_Commands;
using Save_n_carry.Models;
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Save_n_carry.Views.ContentViews
{
	public partial class SelectedMultiCopyItemListView : ContentView
	{
		public SelectedMultiCopyItemListView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds the list in code; items bind to SelectedItemToCopy on the inherited
		/// BindingContext, each template chosen per entry.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ResourceDictionary();
			Resources = resources;

			var defaultView = new DataTemplate(new DefaultViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_defaultView", defaultView);
			var sc1813View = new DataTemplate(new SC1813ViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_sc1813View", sc1813View);
			var permanentView = new DataTemplate(new PermanentViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_permanentView", permanentView);
			var defaultImpulsView = new DataTemplate(new DefaultImpulsViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_defaultImpulsView", defaultImpulsView);
			var zusatzImpulsView = new DataTemplate(new ZusatzImpulsViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_zusatzImpulsView", zusatzImpulsView);
			var aktivierungView = new DataTemplate(new AktivierungViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_aktivierungView", aktivierungView);
			var zusatzView = new DataTemplate(new ZusatzViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_zusatzView", zusatzView);
			var astroView = new DataTemplate(new AstroViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_astroView", astroView);
			var extraView = new DataTemplate(new ExtraViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_extraView", extraView);
			var rcView = new DataTemplate(new RCViewTemplate { root = this }.LoadDataTemplate);
			resources.Add("_rcView", rcView);

			var listViewTemplateSelector = new ListViewTemplateSelector
			{
				DefaultView = defaultView,
				SC1813EasyView = sc1813View,
				PermanentView = permanentView,
				DefaultImpulsView = defaultImpulsView,
				ZusatzImpulsView = zusatzImpulsView,
				AktivierungView = aktivierungView,
				ZusatzView = zusatzView,
				AstroView = astroView,
				ExtraView = extraView,
				RCView = rcView
			};
			resources.Add("listViewTemplateSelector", listViewTemplateSelector);

			var listView = new ListView(ListViewCachingStrategy.RecycleElement);
			listView.BackgroundColor = (Color)Application.Current.Resources["UserThemBackgroundColor"];
			listView.SetBinding(ListView.ItemsSourceProperty, "SelectedItemToCopy");
			listView.ItemTemplate = listViewTemplateSelector;
			listView.Margin = new Thickness(5, 0, 5, 0);
			listView.SeparatorColor = Color.Black;
			listView.SeparatorVisibility = SeparatorVisibility.Default;
			listView.HasUnevenRows = true;
			listView.Footer = "";

			Content = listView;
		}
	}
}
