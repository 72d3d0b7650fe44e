/*
 * Builds the settings page's UI in code: the page's XAML is loaded and its RemoteSettingsListView
 * is found by name, and list cells are assembled element by element.
 * LoadRemoteSettingsItemTemplate returns a new ViewCell on each call: a stack holding a styled
 * Frame whose two-column Grid shows a bound label on the left and a bound value on the right.
 * Styles and fonts come from FindStaticResource, which searches page resources and then
 * application resources. RemoteSettingsListView is set only by __InitComponentRuntime.
 */
#pragma warning disable 1591

namespace Save_n_carry.Views.MasterDetailPages {
    
    
    /// <summary>
    /// SettingsPage
    /// </summary>
    public partial class SettingsPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// The name lookup has to follow LoadFromXaml, because the named element exists only once
        /// the XAML has been applied to this instance.
        /// </summary>
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SettingsPage));
            RemoteSettingsListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "RemoteSettingsListView");
        }
        
        /// <summary>
        /// Bindings read ItemLabel, ItemLabelColor and ItemValue from each cell's binding context.
        /// </summary>
        private object LoadRemoteSettingsItemTemplate() {
            global::Xamarin.Forms.ViewCell item = new global::Xamarin.Forms.ViewCell();
            item.StyleId = "Item";
            
            global::Xamarin.Forms.StackLayout stack = new global::Xamarin.Forms.StackLayout();
            stack.Spacing = 0d;
            // Thickness order is left, top, right, bottom: 5 on the sides, 10 on top and none
            // below, so stacked cells are separated only by each cell's top gap.
            stack.Margin = new global::Xamarin.Forms.Thickness(5d, 10d, 5d, 0d);
            
            global::Xamarin.Forms.Frame frame = new global::Xamarin.Forms.Frame();
            // A missing key or a non-Style value gives null through the as-cast, and the frame
            // keeps its default look.
            frame.Style = FindStaticResource("OEMFrameItemStyle") as global::Xamarin.Forms.Style;
            
            global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
            grid.Margin = new global::Xamarin.Forms.Thickness(5d);
            grid.Padding = new global::Xamarin.Forms.Thickness(1d);
            // Column 0 is as wide as the label needs, and the single star column takes all
            // remaining width.
            grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });
            grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(1d, global::Xamarin.Forms.GridUnitType.Star) });
            
            global::Xamarin.Forms.Label labelText = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetColumn(labelText, 0);
            labelText.SetBinding(global::Xamarin.Forms.Label.TextProperty, "ItemLabel");
            labelText.FontAttributes = global::Xamarin.Forms.FontAttributes.Bold;
            labelText.FontSize = global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label));
            labelText.SetBinding(global::Xamarin.Forms.Label.TextColorProperty, "ItemLabelColor");
            labelText.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            // Because the label never wraps and its column is Auto, a long label widens column 0
            // and narrows the value column.
            labelText.LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap;
            labelText.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            grid.Children.Add(labelText);
            
            global::Xamarin.Forms.Label valueText = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid.SetColumn(valueText, 1);
            valueText.SetBinding(global::Xamarin.Forms.Label.TextProperty, "ItemValue");
            valueText.FontAttributes = global::Xamarin.Forms.FontAttributes.Bold;
            valueText.FontSize = global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label));
            object boldFont = FindStaticResource("InterStateFontBold");
            // The font is replaced only when the resource really is a Font; otherwise the small
            // named size set above stays.
            if (boldFont is global::Xamarin.Forms.Font) {
                valueText.Font = (global::Xamarin.Forms.Font)boldFont;
            }
            // Unlike the static lookups, a dynamic resource follows later changes to the resource
            // value.
            valueText.SetDynamicResource(global::Xamarin.Forms.Label.TextColorProperty, "OEMLabelTextColor");
            valueText.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End;
            valueText.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            valueText.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            grid.Children.Add(valueText);
            
            frame.Content = grid;
            stack.Children.Add(frame);
            item.View = stack;
            return item;
        }
        
        private object FindStaticResource(string key) {
            object value;
            // Page resources take precedence over application resources for the same key.
            if (Resources != null && Resources.TryGetValue(key, out value)) {
                return value;
            }
            if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value)) {
                return value;
            }
            // Callers cope with null through the as-cast and the type check above.
            return null;
        }
    }
}
#pragma warning restore 1591
