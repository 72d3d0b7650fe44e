/*
 * Builds the two cell templates for this page's list: one for an entry row showing a bound label
 * and value, one for a thin separator row. Each method returns a DataTemplate whose factory lambda
 * runs once per displayed cell, so every row gets fresh views and the resource lookups happen at
 * cell creation, not when the template is built. Rows read their text and colour by binding paths
 * against each item's BindingContext.
 */
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class BT_RemoteSettingsPage : ContentPage
    {
        #region Template Entys on this page or child-pages

        /// <summary>
        /// Entry DataTemplate
        /// </summary>
		public DataTemplate LoadDataTemplate()
		{
		    DataTemplate TheDataTemplate = 
            new DataTemplate(() =>
            {
                    // The factory runs for each cell the list creates, so nothing here is shared
                    // between rows.
                    ViewCell theViewCell = new ViewCell { StyleId = "Item" };

                // Margin is 5 on left, top and right only, so stacked rows are spaced by their top
                // margins.
                StackLayout sl = new StackLayout { Spacing = 0, Margin = new Thickness(5, 5, 5, 0) };
                    
                        Frame Item_Fr = new Frame { Style = (Style)Application.Current.Resources["OEMFrameItemStyle"] };

                            Grid theGrid = new Grid { Margin = 5, Padding = 1 };

                            // The Auto column sizes to the name label, and the Star column takes
                            // whatever width is left for the value.
                            theGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                            theGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                                var theLabel = new Label { FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                                theLabel.SetBinding(Label.TextProperty, "ItemLabel");
                                theLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                                Grid.SetColumn(theLabel, 0);
                                theLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                                // NoWrap keeps the name on one line, so the Auto column takes its
                                // full width.
                                theLabel.LineBreakMode = LineBreakMode.NoWrap;
                                theLabel.VerticalOptions = LayoutOptions.Center;
                                theGrid.Children.Add(theLabel);

                                var theLabel2 = new Label { FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), Font = (Xamarin.Forms.Font)Application.Current.Resources["InterStateFontBold"] };
                                // A dynamic resource keeps the value colour in step with later
                                // changes to that resource; the name colour comes from the item
                                // instead.
                                theLabel2.SetDynamicResource(Label.TextColorProperty, "OEMLabelTextColor");
                                theLabel2.SetBinding(Label.TextProperty, "ItemValue");
                                Grid.SetColumn(theLabel2, 1);
                                theLabel2.HorizontalTextAlignment = TextAlignment.End;
                                theLabel2.HorizontalOptions = LayoutOptions.FillAndExpand;
                                theLabel2.VerticalOptions = LayoutOptions.CenterAndExpand;
                                theGrid.Children.Add(theLabel2);

                            Item_Fr.Content = theGrid;
                        sl.Children.Add(Item_Fr);

                    theViewCell.View = sl;

                return theViewCell;
            });

            return TheDataTemplate;
		}

        /// <summary>
        /// Separator Template
        /// </summary>
        public DataTemplate LoadDataTemplateSep()
        {
            DataTemplate TheDataTemplateSep =
            new DataTemplate(() =>
            {
                ViewCell theViewCell = new ViewCell { StyleId = "Item" };

                StackLayout sl = new StackLayout { Spacing = 0, Margin = new Thickness(0, 0, 0, 5) };

                // The divider's look comes entirely from the application resource style.
                BoxView toBoxView = new BoxView { Style = (Style)Application.Current.Resources["BoxViewTrennstrich"] };
                sl.Children.Add(toBoxView);

                theViewCell.View = sl;

                return theViewCell;
            });

            return TheDataTemplateSep;
        }


        #endregion
    }
}
