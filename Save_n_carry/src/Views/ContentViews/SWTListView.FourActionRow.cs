/*
 * Builds, in code, the ViewCell that a list uses as one row: four context-menu actions over a
 * framed grid of labels bound to the row's item. LoadDataTemplate creates the cell and gives it
 * its own name scope. It adds the menu items through CreateMenuItem, resolves a colour converter
 * through FindResource, then nests StackLayouts, a Frame and two Grids. CreateMenuItem uses
 * FindReference to find a named element whose BindingContext supplies each menu item's text and
 * command. Both lookup helpers walk parentValues in order, take the first match and return null
 * when nothing is found.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
        private sealed partial class FourActionRowTemplate
        {
            /// <summary>
            /// Every call builds a new, independent cell tree, and the converter found here is
            /// shared by all three colour bindings of that cell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                // The cell gets its own name scope, so the name "Item" registered on the next
                // lines resolves inside this row only.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                ((INameScope)nameScope).RegisterName("Item", cell);
                // Only fills StyleId when it is unset, so a value already present is kept.
                if (cell.StyleId == null)
                {
                    cell.StyleId = "Item";
                }

                // Menu order follows the order of these adds, and only the delete entry is marked
                // destructive. Each call looks up "SchaltzeitenEinträge" again.
                cell.ContextActions.Add(CreateMenuItem("DeleteText", "DeleteItem_ClickCommand", true, cell));
                cell.ContextActions.Add(CreateMenuItem("CopyText", "CopyItem_ClickCommand", false, cell));
                cell.ContextActions.Add(CreateMenuItem("MultiDelete", "MultiDelete_ClickCommand", false, cell));
                cell.ContextActions.Add(CreateMenuItem("MultiCopy", "MultiCopy_ClickCommand", false, cell));

                // The as cast yields null when the key is missing or is not an IValueConverter.
                // The bindings below then pass the raw value through unconverted.
                var colorConverter = FindResource("colorconverter") as IValueConverter;

                var outerStack = new StackLayout
                {
                    Padding = new Thickness(3)
                };

                var itemStack = new StackLayout();
                itemStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

                var frame = new Frame();
                // A dynamic resource keeps the frame's style in step if "OEMFrameItemStyle" is
                // replaced later; while the key is absent no style applies.
                frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

                // Two auto-height rows and four columns. Column 0 holds the channel, column 1 the
                // spacers, column 2 the switch texts and column 3 the times. Of the width left
                // after the two auto columns, columns 2 and 3 split it 1:2, e.g. 300 units gives
                // 100 and 200.
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // The transparent "|" labels draw nothing visible but still take text width, which
                // keeps column 1 from collapsing to zero.
                var upperSeparator = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(upperSeparator, 0);
                Grid.SetColumn(upperSeparator, 1);
                grid.Children.Add(upperSeparator);

                var lowerSeparator = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(lowerSeparator, 1);
                Grid.SetColumn(lowerSeparator, 1);
                grid.Children.Add(lowerSeparator);

                var channelLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows centres the channel vertically across the whole row instead
                // of beside the first line only.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, "_kanal");
                grid.Children.Add(channelLabel);

                var switchTypeLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
                // Both switch labels bind their colour to "_SWTColor", so they always share one
                // colour.
                switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                Grid.SetRow(switchTypeLabel, 0);
                Grid.SetColumn(switchTypeLabel, 2);
                grid.Children.Add(switchTypeLabel);

                var switchFunctionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
                switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                Grid.SetRow(switchFunctionLabel, 1);
                Grid.SetColumn(switchFunctionLabel, 2);
                grid.Children.Add(switchFunctionLabel);

                // A nested one-column grid in column 3, spanning both rows, stacks the weekdays
                // above the switching time.
                var timeGrid = new Grid();
                Grid.SetRow(timeGrid, 0);
                Grid.SetColumn(timeGrid, 3);
                Grid.SetRowSpan(timeGrid, 2);
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var weekdaysLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                weekdaysLabel.SetBinding(Label.TextProperty, "_wochentage");
                Grid.SetRow(weekdaysLabel, 0);
                Grid.SetColumn(weekdaysLabel, 0);
                timeGrid.Children.Add(weekdaysLabel);

                var timeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                timeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
                Grid.SetRow(timeLabel, 1);
                Grid.SetColumn(timeLabel, 0);
                timeGrid.Children.Add(timeLabel);

                grid.Children.Add(timeGrid);

                // The tree is assembled from the inside out: grid into frame, frame into item
                // stack, item stack into outer stack, outer stack as the cell's view.
                frame.Content = grid;
                itemStack.Children.Add(frame);
                outerStack.Children.Add(itemStack);
                cell.View = outerStack;
                return cell;
            }

            /// <summary>
            /// The text and command paths resolve against the menu item's own BindingContext. That
            /// context is bound to the found element's BindingContext, so both come from that
            /// object and not from the row item.
            /// </summary>
            private MenuItem CreateMenuItem(string textPath, string commandPath, bool isDestructive, ViewCell cell)
            {
                var menuItem = new MenuItem();
                menuItem.SetBinding(MenuItem.TextProperty, textPath);
                menuItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: FindReference("SchaltzeitenEinträge")));
                menuItem.SetBinding(MenuItem.CommandProperty, commandPath);
                // The parameter follows the cell's BindingContext, so the command receives the
                // item of whichever row the menu was opened on.
                menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: cell));
                menuItem.IsDestructive = isDestructive;
                return menuItem;
            }

            /// <summary>
            /// Elements that are not BindableObjects or have no name scope are skipped. The first
            /// scope that knows the name wins, and null comes back when parentValues is null or
            /// nothing matches.
            /// </summary>
            private object FindReference(string name)
            {
                if (parentValues == null)
                {
                    return null;
                }

                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable
                        && NameScope.GetNameScope(bindable) is INameScope scope
                        && scope.FindByName(name) is object found)
                    {
                        return found;
                    }
                }

                return null;
            }

            /// <summary>
            /// Each element's own Resources are searched first, in parentValues order. After that
            /// the application's resources are tried, and null is returned when Application.Current
            /// is null or the key is found nowhere.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        if (value is VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out var resource))
                        {
                            return resource;
                        }
                    }
                }

                var application = Application.Current;
                if (application?.Resources != null && application.Resources.TryGetValue(key, out var applicationResource))
                {
                    return applicationResource;
                }

                return null;
            }
        }
    }
}
