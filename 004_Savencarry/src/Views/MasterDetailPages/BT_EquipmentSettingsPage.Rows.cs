// Written for this repo: the row builders that BT_EquipmentSettingsPage.2's code-built InitializeComponent
// names and no built piece declares. Text (.3), check box (.6) and switch (.7) rows come from the pieces, the
// operating-mode row from SettingsPage; the two-values, battery and group-header rows are the bodies of the
// out pieces .4 (CreateItemCell), .8 (CreateEquipmentSettingItemTemplate) and .10 (CreateGroupHeaderTemplate),
// which stay out because they repeat the page's constructor or helpers.
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        private ViewCell CreateTextCellTemplate() => CreateSettingsItemCell();

        private ViewCell CreateOperatingModeCellTemplate() => SettingsPage.CreateOperatingModeCell();

        private object CreateRandomCellTemplate() => CreateSettingItemTemplate().CreateContent();

        private object CreateSwitchCellTemplate() => LoadDataTemplate().CreateContent();

        /// <summary>
        /// The software revision row carries the same values as the two-values row (revision and "Update").
        /// </summary>
        private ViewCell CreateSoftwareValuesTextCellTemplate() => CreateTwoValuesTextCellTemplate();

        /// <summary>
        /// A bold caption on the left and up to two bound values, framed and padded.
        /// </summary>
        private ViewCell CreateTwoValuesTextCellTemplate()
        {
            var itemLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(itemLabel, 0);
            itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
            itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");

            var valueLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Font = (Font)FindStaticResource("InterStateFontBold"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(valueLabel, 1);
            valueLabel.SetBinding(Label.TextProperty, "ItemValue");
            valueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
            valueLabel.SetBinding(View.HorizontalOptionsProperty, new Binding("ItemValue_Alignment",
                converter: (IValueConverter)FindStaticResource("stringToLayoutOptionConverter")));

            var secondValueLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Font = (Font)FindStaticResource("InterStateFontBold"),
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(secondValueLabel, 2);
            secondValueLabel.SetBinding(Label.TextProperty, "SecondItemValue");
            secondValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");

            var grid = new Grid
            {
                Margin = new Thickness(5),
                Padding = new Thickness(1),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            grid.Children.Add(itemLabel);
            grid.Children.Add(valueLabel);
            grid.Children.Add(secondValueLabel);

            var frame = new Frame
            {
                Style = (Style)FindStaticResource("OEMFrameItemStyle"),
                Content = grid
            };

            var stack = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(5, 10, 5, 0)
            };
            stack.Children.Add(frame);

            return new ViewCell { View = stack };
        }

        /// <summary>
        /// Battery row: the name, a round marker in ItemValueColor and SecondItemValue; the column widths come
        /// from the row (GridWidth_ItemValue, GridWidth_SecondItemValue).
        /// </summary>
        private ViewCell CreateBatteryCellTemplate()
        {
            var itemGrid = new Grid
            {
                Margin = new Thickness(5),
                Padding = new Thickness(0)
            };
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var itemValueColumn = new ColumnDefinition();
            itemValueColumn.SetBinding(ColumnDefinition.WidthProperty, "GridWidth_ItemValue");
            itemGrid.ColumnDefinitions.Add(itemValueColumn);

            var secondItemValueColumn = new ColumnDefinition();
            secondItemValueColumn.SetBinding(ColumnDefinition.WidthProperty, "GridWidth_SecondItemValue");
            itemGrid.ColumnDefinitions.Add(secondItemValueColumn);

            var itemLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(itemLabel, 0);
            itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
            itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
            itemGrid.Children.Add(itemLabel);

            var itemValueMarker = new Frame
            {
                Margin = new Thickness(0, 0, 0, 0),
                WidthRequest = 20,
                HeightRequest = 20,
                CornerRadius = 10,
                Padding = new Thickness(0),
                BorderColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HasShadow = false
            };
            Grid.SetColumn(itemValueMarker, 1);
            itemValueMarker.SetBinding(VisualElement.BackgroundColorProperty, "ItemValueColor");
            itemGrid.Children.Add(itemValueMarker);

            var secondItemValueLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            Grid.SetColumn(secondItemValueLabel, 2);
            secondItemValueLabel.SetBinding(Label.TextProperty, "SecondItemValue");
            secondItemValueLabel.Font = (Font)FindStaticResource("InterStateFontBold");
            secondItemValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
            secondItemValueLabel.HorizontalTextAlignment = TextAlignment.End;
            secondItemValueLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            secondItemValueLabel.VerticalOptions = LayoutOptions.Center;
            itemGrid.Children.Add(secondItemValueLabel);

            var itemFrame = new Frame
            {
                Style = (Style)FindStaticResource("OEMFrameItemStyle"),
                Content = itemGrid
            };

            var itemLayout = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(5, 10, 5, 0),
                HeightRequest = 50
            };
            itemLayout.Children.Add(itemFrame);

            return new ViewCell
            {
                StyleId = "Item",
                View = itemLayout
            };
        }

        /// <summary>
        /// Header cell shown above each group of settings.
        /// </summary>
        private ViewCell CreateGroupHeaderTemplate()
        {
            var groupLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Margin = new Thickness(5, 10, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            groupLabel.SetBinding(Label.TextProperty, "GroupName");

            var headerLayout = new StackLayout();
            headerLayout.Children.Add(groupLabel);

            return new ViewCell
            {
                Height = 1,
                View = headerLayout
            };
        }
    }
}
