/*
 * Builds the row shown for each switch-time entry: a ViewCell with four context actions and a
 * framed grid of labels bound to the row's data (channel, switch type, switch function, weekdays
 * and time). LoadDataTemplate first finds the named entries list and the "colorconverter" resource
 * through parentValues. It then hands the entries list to CreateMenuItem for each action and uses
 * the converter for both colour bindings. Either lookup can come back null, and the cell is still
 * built.
 */
using Plugin.BluetoothLE;
using Save_n_carry.Models;
using Save_n_carry.ViewModels;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Plugin.BLE_ProductDefines;
using Plugin.Connectivity;
using System.Runtime.CompilerServices;
using ReactiveUI;

namespace Save_n_carry.Views.ContentViews
{
    public partial class SWTListView : ContentView
    {
        private sealed partial class SwitchTimeItemTemplate
        {
            /// <summary>
            /// Each call makes a fresh cell and repeats both lookups before any binding is set, so
            /// all rows of one call share the same list source and converter.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var item = new ViewCell();
                var entriesList = FindEntriesList();
                var colorConverter = FindColorConverter();

                // Context actions bind to the list's context, the parameter is the row's context
                item.ContextActions.Add(CreateMenuItem("DeleteText", "DeleteItem_ClickCommand", true, entriesList, item));
                // Only the delete action is marked destructive. The copy and multi actions stay
                // ordinary.
                item.ContextActions.Add(CreateMenuItem("CopyText", "CopyItem_ClickCommand", false, entriesList, item));
                item.ContextActions.Add(CreateMenuItem("MultiDelete", "MultiDelete_ClickCommand", false, entriesList, item));
                item.ContextActions.Add(CreateMenuItem("MultiCopy", "MultiCopy_ClickCommand", false, entriesList, item));

                var outerStack = new StackLayout { Padding = new Thickness(3) };
                var innerStack = new StackLayout();
                // If no converter was found, this binding carries no converter at all.
                innerStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

                var frame = new Frame();
                // A dynamic resource means the frame picks up later changes to the
                // "OEMFrameItemStyle" entry in resources.
                frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

                // The two star columns split the width the auto columns leave in a 1:2 ratio. For
                // example, 300 units left over gives 100 to the function column and 200 to the
                // time column.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                    }
                };

                // Transparent "|" labels give the auto column 1 a width and both auto rows a
                // height without showing any text.
                grid.Children.Add(new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center }, 1, 0);
                grid.Children.Add(new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center }, 1, 1);

                var channelLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    IsVisible = false,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                channelLabel.SetBinding(Label.TextProperty, "_kanal");
                // The channel label spans column 0 across rows 0 to 1, but it starts hidden, so
                // only the switch type in row 1 shows there.
                grid.Children.Add(channelLabel, 0, 1, 0, 2);

                var switchTypeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
                // Add(view, column, row) puts the switch type in column 0, row 1.
                grid.Children.Add(switchTypeLabel, 0, 1);

                var switchFunctionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
                switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                // The function label spans column 2 across both rows, and its text colour goes
                // through the same converter as the row background.
                grid.Children.Add(switchFunctionLabel, 2, 3, 0, 2);

                var timeGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                var weekdaysLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
                weekdaysLabel.SetBinding(Label.TextProperty, "_wochentage");
                timeGrid.Children.Add(weekdaysLabel, 0, 0);

                var switchTimeLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
                switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
                timeGrid.Children.Add(switchTimeLabel, 0, 1);

                // The time block fills column 3 across both rows, with weekdays stacked above the
                // time.
                grid.Children.Add(timeGrid, 3, 4, 0, 2);

                frame.Content = grid;
                innerStack.Children.Add(frame);
                outerStack.Children.Add(innerStack);
                // The nesting is an outer stack with padding 3, an inner stack carrying the
                // background colour, then the frame, then the grid.
                item.View = outerStack;
                return item;
            }

            /// <summary>
            /// textPath and commandPath are binding paths, not literal values, so the caption is
            /// also read from the entries list's context.
            /// </summary>
            private static MenuItem CreateMenuItem(string textPath, string commandPath, bool isDestructive, object entriesList, ViewCell item)
            {
                var menuItem = new MenuItem();
                menuItem.SetBinding(MenuItem.TextProperty, textPath);
                menuItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: entriesList));
                menuItem.SetBinding(MenuItem.CommandProperty, commandPath);
                menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
                menuItem.IsDestructive = isDestructive;
                return menuItem;
            }

            private Element FindEntriesList()
            {
                // This is null when parentValues is null or holds no SWTListView. The first match
                // found is used.
                var owner = parentValues?.OfType<SWTListView>().FirstOrDefault();
                // The lookup goes by the x:Name "SchaltzeitenEinträge" in the owner's name scope.
                return owner?.FindByName<Element>("SchaltzeitenEinträge");
            }

            private IValueConverter FindColorConverter()
            {
                if (parentValues != null)
                {
                    // Elements are checked in parentValues order. The first one holding the key
                    // wins even if its value is not an IValueConverter, and in that case null is
                    // returned without trying application resources.
                    foreach (var element in parentValues.OfType<VisualElement>())
                    {
                        if (element.Resources != null && element.Resources.TryGetValue("colorconverter", out var converter))
                            return converter as IValueConverter;
                    }
                }

                // Application resources are tried only when no element in parentValues holds the
                // key.
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue("colorconverter", out var appConverter))
                    return appConverter as IValueConverter;

                // A null result leaves both colour bindings without a converter.
                return null;
            }
        }
    }
}
