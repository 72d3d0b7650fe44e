/*
 * Builds a settings page whose look depends on the platform and the reader interface in Current,
 * and defines a list row template with three text columns. The constructor sets the localized
 * title, runs InitializeComponent, then sets the background and background image. It assigns a
 * view model only for Bluetooth readers and finally sets the five link images, which exist only
 * after InitializeComponent. The row template gets its styles, fonts and converter through
 * FindResource, which checks the page's resources before the application's.
 */
using Save_n_carry.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;
using Application = Xamarin.Forms.Application;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        public BT_EquipmentSettingsPage()
        {
            // The title comes from the language table selected in Current. It is set before
            // InitializeComponent, so a Title in the XAML would replace it.
            Title = AppLanguageManager.GetLocale("SLBT_ENU_MenuRouteSettings_Option", Current.tbl_Language);

            // This must run before link1 to link5 are used, because it creates those named
            // elements.
            InitializeComponent();
            if (Current.ReaderInterfaceType == ReaderInterfaceTypes.NFC) this.BackgroundImageSource = Device.RuntimePlatform == Device.UWP ? "nfc_background_windows.png" : "nfc_background_adr.png";
            if (Current.ReaderInterfaceType == ReaderInterfaceTypes.Bluetooth) this.BackgroundImageSource = Device.RuntimePlatform == Device.UWP ? "ble_background_windows.png" : "ble_background_adr.png";

            // UWP gets the theme background. Other platforms clear it to null, so only the
            // background image shows.
            if (Device.RuntimePlatform == Device.UWP)
            {
                this.Background = Current.ThemeBackground;
            }
            else
            {
                this.Background = null;
            }

            // Reader types other than NFC and Bluetooth leave BackgroundImageSource as it was.
            if (Current.ReaderInterfaceType == ReaderInterfaceTypes.NFC)
            {
                this.BackgroundImageSource = Device.RuntimePlatform == Device.UWP ? "nfc_background_windows.png" : "nfc_background_adr.png";
            }
            else if (Current.ReaderInterfaceType == ReaderInterfaceTypes.Bluetooth)
            {
                this.BackgroundImageSource = Device.RuntimePlatform == Device.UWP ? "ble_background_windows.png" : "ble_background_adr.png";
            }

            // For any other reader type, BindingContext keeps whatever the XAML set, if anything.
            if (Current.ReaderInterfaceType == ReaderInterfaceTypes.Bluetooth)
            {
                this.BindingContext = new BTSettingsPageViewModel();
            }

            // All five links get the same image, chosen by reader type, color theme and color mode
            // at construction time.
            link1.Source = Save_n_carry.Helpers.Helpers.GetFrameImageSource(Current.ReaderInterfaceType, FrameImageSourceTypes.Link, Current.SelectedColorTheme, Current.SelectedColorMode);
            link2.Source = Save_n_carry.Helpers.Helpers.GetFrameImageSource(Current.ReaderInterfaceType, FrameImageSourceTypes.Link, Current.SelectedColorTheme, Current.SelectedColorMode);

            link3.Source = Save_n_carry.Helpers.Helpers.GetFrameImageSource(Current.ReaderInterfaceType, FrameImageSourceTypes.Link, Current.SelectedColorTheme, Current.SelectedColorMode);
            link4.Source = Save_n_carry.Helpers.Helpers.GetFrameImageSource(Current.ReaderInterfaceType, FrameImageSourceTypes.Link, Current.SelectedColorTheme, Current.SelectedColorMode);
            link5.Source = Save_n_carry.Helpers.Helpers.GetFrameImageSource(Current.ReaderInterfaceType, FrameImageSourceTypes.Link, Current.SelectedColorTheme, Current.SelectedColorMode);
        }

        /// <summary>
        /// Each cell is a ViewCell holding a framed three-column grid. Items are expected to expose
        /// ItemLabel, ItemLabelColor, ItemValue, ItemValueColor, ItemValue_Alignment and
        /// SecondItemValue. The factory runs once per created cell, so the FindResource lookups
        /// repeat for each cell.
        /// </summary>
        private DataTemplate CreateSettingsItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var stack = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5, 10, 5, 0)
                };

                var frame = new Frame
                {
                    Style = (Style)FindResource("OEMFrameItemStyle")
                };

                var grid = new Grid
                {
                    Margin = new Thickness(5),
                    Padding = new Thickness(1)
                };
                // The middle column takes its content's width, and the outer columns split what is
                // left equally. In a 300-unit grid with a 60-unit value, each star column gets
                // 120.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var itemLabel = new Label();
                Grid.SetColumn(itemLabel, 0);
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.FontAttributes = FontAttributes.Bold;
                itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                // NoWrap keeps the label on one line, so text wider than its star column is cut
                // off instead of making the row taller.
                itemLabel.LineBreakMode = LineBreakMode.NoWrap;
                itemLabel.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(itemLabel);

                var itemValue = new Label();
                Grid.SetColumn(itemValue, 1);
                itemValue.SetBinding(Label.TextProperty, "ItemValue");
                itemValue.FontAttributes = FontAttributes.Bold;
                itemValue.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                itemValue.Font = (Font)FindResource("InterStateFontBold");
                itemValue.SetBinding(Label.TextColorProperty, "ItemValueColor");
                itemValue.HorizontalTextAlignment = TextAlignment.Start;
                // The value's horizontal placement comes from the item's ItemValue_Alignment
                // string, turned into LayoutOptions by the stringToLayoutOptionConverter resource.
                itemValue.SetBinding(View.HorizontalOptionsProperty, new Binding("ItemValue_Alignment", converter: (IValueConverter)FindResource("stringToLayoutOptionConverter")));
                itemValue.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(itemValue);

                var secondItemValue = new Label();
                Grid.SetColumn(secondItemValue, 2);
                secondItemValue.SetBinding(Label.TextProperty, "SecondItemValue");
                secondItemValue.FontAttributes = FontAttributes.Bold;
                secondItemValue.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                secondItemValue.Font = (Font)FindResource("InterStateFontBold");
                // This binds the same ItemValueColor as the middle column, so both values share
                // one color.
                secondItemValue.SetBinding(Label.TextColorProperty, "ItemValueColor");
                // End alignment with FillAndExpand pushes the text to the right edge of the third
                // column.
                secondItemValue.HorizontalTextAlignment = TextAlignment.End;
                secondItemValue.HorizontalOptions = LayoutOptions.FillAndExpand;
                secondItemValue.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(secondItemValue);

                frame.Content = grid;
                stack.Children.Add(frame);

                return new ViewCell
                {
                    StyleId = "Item",
                    View = stack
                };
            });
        }

        /// <summary>
        /// Page resources win over application resources with the same key. Returns null when
        /// neither dictionary has the key or Application.Current is null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value)) return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) return value;
            return null;
        }
    }
}
