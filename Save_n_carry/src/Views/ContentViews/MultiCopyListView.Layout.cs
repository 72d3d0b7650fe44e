/*
 * Builds the view in code: registers a DataTemplate for each item kind in Resources, passes them
 * to a ListViewTemplateSelector that picks each row's template, and shows the rows in a recycling
 * ListView bound to the binding context's SWTCollection and SelectedItem.
 */
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models;
using Save_n_carry.Models.TemplateSelector;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
        // Properties --------------------------------------------------------------------------------------------

        private ListView SchaltzeitenEinträge;

        // Constructor -------------------------------------------------------------------------------------------

        /// <summary>
        /// Initiales List Item Design für SWT_Collection und Save_n_Carry
        /// </summary>
        public MultiCopyListView()
        {
            // Without this call Content stays unset, so no list, templates or bindings exist.
            InitializeComponent();
        }

        // Methoden ----------------------------------------------------------------------------------------------

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.Add("_defaultView", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_sc1813View", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_permanentView", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_defaultImpulsView", CreateDefaultItemTemplate());
            resources.Add("_zusatzImpulsView", CreateItemTemplate());
            resources.Add("_aktivierungView", new DataTemplate(LoadDataTemplate));
            resources.Add("_zusatzView", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_astroView", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_extraView", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_rcView", new DataTemplate(CreateSwitchItemCell));
            resources.Add("_SPDefaultView", new DataTemplate(CreateItemCell));
            resources.Add("_SPImpulsView", new DataTemplate(CreateItemCell));

            var listViewTemplateSelector = new ListViewTemplateSelector
            {
                DefaultView = (DataTemplate)resources["_defaultView"],
                SC1813EasyView = (DataTemplate)resources["_sc1813View"],
                PermanentView = (DataTemplate)resources["_permanentView"],
                DefaultImpulsView = (DataTemplate)resources["_defaultImpulsView"],
                ZusatzImpulsView = (DataTemplate)resources["_zusatzImpulsView"],
                AktivierungView = (DataTemplate)resources["_aktivierungView"],
                ZusatzView = (DataTemplate)resources["_zusatzView"],
                AstroView = (DataTemplate)resources["_astroView"],
                ExtraView = (DataTemplate)resources["_extraView"],
                RCView = (DataTemplate)resources["_rcView"],
                SPDefaultView = (DataTemplate)resources["_SPDefaultView"],
                SPImpulsView = (DataTemplate)resources["_SPImpulsView"]
            };
            resources.Add("listViewTemplateSelector", listViewTemplateSelector);
            Resources = resources;

            SchaltzeitenEinträge = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = (Color)Application.Current.Resources["UserThemBackgroundColor"],
                ItemTemplate = listViewTemplateSelector,
                Margin = new Thickness(5, 0, 5, 0),
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                Footer = ""
            };
            SchaltzeitenEinträge.SetBinding(ListView.ItemsSourceProperty, "SWTCollection");
            SchaltzeitenEinträge.SetBinding(ListView.SelectedItemProperty, "SelectedItem");

            Content = SchaltzeitenEinträge;
        }
    }
}
