/*
 * Builds, in code, a list row template for this page: a ViewCell holding a framed three-column
 * grid whose labels bind to ItemLabel, ItemValue and SecondItemValue and their colors. Styles, a
 * font and a converter are looked up by key, first in the page's own resources and then in the
 * application's. CreateSettingItemTemplate only returns the DataTemplate, and its factory lambda
 * runs once for each cell the list creates, so every row gets its own controls.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Save_n_carry.Models;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BT_RemoteSettingsPage : ContentPage
    {
        public BT_RemoteSettingsPage()
        {
            // InitializeComponent loads the page XAML, including any page-level Resources that
            // FindTemplateResource searches first.
            InitializeComponent();
        }

        /// <summary>
        /// A key in the page's resources wins over the same key in the application's. If neither
        /// holds the key, the application dictionary indexer throws instead of returning null, and
        /// Application.Current must be set.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateSettingItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var itemLabel = new Label();
                Grid.SetColumn(itemLabel, 0);
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.FontAttributes = FontAttributes.Bold;
                itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, itemLabel);
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                itemLabel.LineBreakMode = LineBreakMode.WordWrap;
                itemLabel.VerticalOptions = LayoutOptions.Center;

                var itemValue = new Label();
                Grid.SetColumn(itemValue, 1);
                itemValue.SetBinding(Label.TextProperty, "ItemValue");
                itemValue.FontAttributes = FontAttributes.Bold;
                itemValue.FontSize = Device.GetNamedSize(NamedSize.Small, itemValue);
                // Setting Font after FontAttributes and FontSize can replace those earlier values,
                // so keep this order in mind when changing either. The cast throws if the resource
                // is not a Font.
                itemValue.Font = (Font)FindTemplateResource("InterStateFontBold");
                itemValue.SetBinding(Label.TextColorProperty, "ItemValueColor");
                itemValue.HorizontalTextAlignment = TextAlignment.Start;
                itemValue.LineBreakMode = LineBreakMode.MiddleTruncation;
                // The bound ItemValue_Alignment string is turned into LayoutOptions by the
                // converter resource, so each item can place its value differently.
                itemValue.SetBinding(View.HorizontalOptionsProperty,
                    new Binding("ItemValue_Alignment", converter: (IValueConverter)FindTemplateResource("stringToLayoutOptionConverter")));
                itemValue.VerticalOptions = LayoutOptions.Center;

                var secondItemValue = new Label();
                Grid.SetColumn(secondItemValue, 2);
                secondItemValue.SetBinding(Label.TextProperty, "SecondItemValue");
                secondItemValue.FontAttributes = FontAttributes.Bold;
                secondItemValue.FontSize = Device.GetNamedSize(NamedSize.Small, secondItemValue);
                secondItemValue.Font = (Font)FindTemplateResource("InterStateFontBold");
                // The second value reuses ItemValueColor, so both value labels always share one
                // color.
                secondItemValue.SetBinding(Label.TextColorProperty, "ItemValueColor");
                secondItemValue.HorizontalTextAlignment = TextAlignment.End;
                secondItemValue.LineBreakMode = LineBreakMode.CharacterWrap;
                secondItemValue.HorizontalOptions = LayoutOptions.FillAndExpand;
                secondItemValue.VerticalOptions = LayoutOptions.Center;

                var grid = new Grid
                {
                    Margin = new Thickness(5),
                    Padding = new Thickness(1)
                };
                // The 2:3:2 star widths give the label and the second value 2/7 each and the main
                // value 3/7. For example, 350 units of width gives 100, 150 and 100.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.Children.Add(itemLabel);
                grid.Children.Add(itemValue);
                grid.Children.Add(secondItemValue);

                var frame = new Frame
                {
                    Style = (Style)FindTemplateResource("OEMFrameItemStyle"),
                    Content = grid
                };

                var stack = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5, 10, 5, 0)
                };
                stack.Children.Add(frame);

                // Every generated cell is tagged with the same StyleId, "Item".
                var cell = new ViewCell
                {
                    StyleId = "Item",
                    View = stack
                };
                return cell;
            });
        }
    }
}
