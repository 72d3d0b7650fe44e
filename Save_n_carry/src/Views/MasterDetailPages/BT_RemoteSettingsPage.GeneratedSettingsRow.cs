/*
 * Builds one settings list row in code: a ViewCell wraps a margined stack, which holds a styled
 * frame around a three-column grid of labels. The grid shows a bold caption, a main value and a
 * second value. Text and colors come from bindings to the row's data item, and the main value's
 * horizontal placement is converted from ItemValue_Alignment. Styles, fonts and the converter are
 * looked up through FindResource, which returns null when a key is missing, so each of them is
 * optional.
 */
namespace Save_n_carry.Views.MasterDetailPages
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class BT_RemoteSettingsPage : ContentPage
    {
        private sealed partial class SettingsRowTemplate
        {
            internal object LoadDataTemplate()
            {
                // Each call builds a new, independent cell tree, so rows never share label
                // instances.
                ViewCell item = new ViewCell();
                // The cell gets its own name scope and is registered in it as "Item", so the name
                // stays unique per row.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(item, nameScope);
                ((INameScope)nameScope).RegisterName("Item", item);
                // The StyleId is only filled in when empty, so an id assigned earlier is kept.
                if (item.StyleId == null)
                {
                    item.StyleId = "Item";
                }

                // Zero spacing plus a 10-unit top margin spaces rows apart vertically.
                StackLayout stack = new StackLayout
                {
                    Spacing = 0.0,
                    Margin = new Thickness(5.0, 10.0, 5.0, 0.0)
                };

                Frame frame = new Frame();
                // When the key is missing, FindResource returns null, the `as` cast yields null
                // and the frame keeps its default look.
                frame.Style = FindResource("OEMFrameItemStyle") as Style;

                Grid grid = new Grid
                {
                    Margin = new Thickness(5.0),
                    Padding = new Thickness(1.0)
                };
                // Star columns 0 and 2 split the width left after the Auto column 1 has sized to
                // the main value. For example, with 300 units and a 60-unit value, each star
                // column gets 120.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                Label itemLabel = new Label();
                Grid.SetColumn(itemLabel, 0);
                // The binding paths resolve against the cell's BindingContext, which is the row's
                // item.
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.FontAttributes = FontAttributes.Bold;
                itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                itemLabel.LineBreakMode = LineBreakMode.WordWrap;
                itemLabel.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(itemLabel);

                Label itemValue = new Label();
                Grid.SetColumn(itemValue, 1);
                itemValue.SetBinding(Label.TextProperty, "ItemValue");
                itemValue.FontAttributes = FontAttributes.Bold;
                itemValue.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                // The pattern match skips the assignment when the resource is missing or is not a
                // Font, so the named small size set above stays.
                if (FindResource("InterStateFontBold") is Font valueFont)
                {
                    itemValue.Font = valueFont;
                }
                itemValue.SetBinding(Label.TextColorProperty, "ItemValueColor");
                itemValue.HorizontalTextAlignment = TextAlignment.Start;
                itemValue.LineBreakMode = LineBreakMode.MiddleTruncation;
                // The converter is looked up once, while this row is built.
                itemValue.SetBinding(View.HorizontalOptionsProperty, new Binding("ItemValue_Alignment", converter: FindResource("stringToLayoutOptionConverter") as IValueConverter));
                itemValue.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(itemValue);

                Label secondItemValue = new Label();
                Grid.SetColumn(secondItemValue, 2);
                secondItemValue.SetBinding(Label.TextProperty, "SecondItemValue");
                secondItemValue.FontAttributes = FontAttributes.Bold;
                secondItemValue.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                if (FindResource("InterStateFontBold") is Font secondValueFont)
                {
                    secondItemValue.Font = secondValueFont;
                }
                // Both value labels bind to ItemValueColor, so they always share a color.
                secondItemValue.SetBinding(Label.TextColorProperty, "ItemValueColor");
                secondItemValue.HorizontalTextAlignment = TextAlignment.End;
                // CharacterWrap lets long values break mid-word in this column instead of being
                // truncated like the main value.
                secondItemValue.LineBreakMode = LineBreakMode.CharacterWrap;
                secondItemValue.HorizontalOptions = LayoutOptions.FillAndExpand;
                secondItemValue.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(secondItemValue);

                frame.Content = grid;
                stack.Children.Add(frame);
                item.View = stack;
                return item;
            }

            /// <summary>
            /// Walks the objects in parentValues in order, so the first one holding the key wins
            /// over later ones and over application resources.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // Entries that are not VisualElements, or that have no resource
                        // dictionary, are skipped.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                        {
                            return value;
                        }
                    }
                }
                // Falls back to application-wide resources only after every entry in parentValues
                // has been checked.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                {
                    return appValue;
                }
                return null;
            }
        }
    }
}
