/*
 * Builds the view in code: a recycling ListView bound to SelectedItemToCopy, whose row templates
 * are registered as resources and handed to a selector.
 */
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

		private void InitializeComponent()
		{
			var resources = new ResourceDictionary();
			Resources = resources;

			var defaultView = CreateItemTemplate();
			resources.Add("_defaultView", defaultView);
			var sc1813View = CreateItemTemplate();
			resources.Add("_sc1813View", sc1813View);
			var permanentView = CreateSwitchItemTemplate();
			resources.Add("_permanentView", permanentView);
			var defaultImpulsView = CreateDefaultImpulsItemTemplate();
			resources.Add("_defaultImpulsView", defaultImpulsView);
			var zusatzImpulsView = CreateSwitchItemTemplate();
			resources.Add("_zusatzImpulsView", zusatzImpulsView);
			var aktivierungView = new DataTemplate(CreateItemCell);
			resources.Add("_aktivierungView", aktivierungView);
			var zusatzView = CreateSwitchItemTemplate();
			resources.Add("_zusatzView", zusatzView);
			var astroView = CreateSwitchItemTemplate();
			resources.Add("_astroView", astroView);
			var extraView = CreateSwitchItemTemplate();
			resources.Add("_extraView", extraView);
			var rcView = CreateItemTemplate();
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
