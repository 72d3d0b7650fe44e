/*
 * Builds, in code, two list cell templates for the settings page: an item row with a bold label
 * beside an editable entry, and a group header that shows a centered group name. Each
 * LoadDataTemplate call returns a new ViewCell whose controls are bound by property name
 * (ItemLabel, ItemLabelColor, ItemValue, IsEntryValid, GroupName), so a cell shows data only once
 * a list gives it a binding context. The item template finds its entry style by searching the
 * parentValues resource dictionaries first and then the application resources.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Save_n_carry.Models.Behaviors;

namespace Save_n_carry.Views.MasterDetailPages {
    public partial class SettingsPage : ContentPage {
        
        private sealed partial class gs {
            
            internal object LoadDataTemplate() {
                var itemLabel = new Label {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center
                };
                // Column 0 is Auto width, so the label takes only the width its text needs, and
                // the entry gets the rest.
                Grid.SetColumn(itemLabel, 0);
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                // GetNamedSize is given the label itself, so the platform's Small size for a Label
                // is used.
                itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, itemLabel);
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");

                var itemEntry = new Entry();
                Grid.SetColumn(itemEntry, 1);
                itemEntry.SetBinding(Entry.TextProperty, "ItemValue");
                // A dynamic resource keeps the text color in step with later changes to
                // OEMLabelTextColor, unlike the style below, which is looked up once.
                itemEntry.SetDynamicResource(Entry.TextColorProperty, "OEMLabelTextColor");
                // If no dictionary holds CycleEntryStyle, FindStaticResource throws
                // KeyNotFoundException, so building the cell fails instead of giving an unstyled
                // entry.
                itemEntry.Style = (Style)FindStaticResource("CycleEntryStyle");

                var cycleBehavior = new ZyklusBehavior();
                // This ties the behavior's IsValid property to the IsEntryValid property of each
                // item's binding context.
                cycleBehavior.SetBinding(ZyklusBehavior.IsValidProperty, "IsEntryValid");
                itemEntry.Behaviors.Add(cycleBehavior);

                var itemGrid = new Grid {
                    Margin = new Thickness(5.0),
                    Padding = new Thickness(1.0)
                };
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The star column gives the entry all the width left after the label's Auto
                // column.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
                itemGrid.Children.Add(itemLabel);
                itemGrid.Children.Add(itemEntry);

                var itemStack = new StackLayout {
                    Spacing = 0.0,
                    Margin = new Thickness(25.0, 5.0, 5.0, 0.0)
                };
                itemStack.Children.Add(itemGrid);

                return new ViewCell { View = itemStack };
            }

            /// <summary>
            /// The first match wins, in the order of the parentValues array. Entries that are not
            /// VisualElements, or that have null Resources, are skipped. When parentValues is null,
            /// only the application resources are searched.
            /// </summary>
            private object FindStaticResource(string key) {
                if (parentValues != null) {
                    foreach (var parent in parentValues) {
                        var element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                    return applicationValue;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
        
        private sealed class gt {
            
            internal object[] parentValues;
            
            internal SettingsPage root;
            
            public gt() {
            }
            
            internal object LoadDataTemplate() {
                // The header background is white on iOS and transparent on Android; other
                // platforms get the default Color.
                var background = new OnPlatform<Color>();
                background.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = Color.White });
                background.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = Color.Transparent });

                var groupLabel = new Label {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    Margin = new Thickness(5.0, 10.0, 0.0, 0.0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                groupLabel.SetBinding(Label.TextProperty, "GroupName");
                groupLabel.FontSize = Device.GetNamedSize(NamedSize.Large, groupLabel);

                var groupStack = new StackLayout {
                    BackgroundColor = background
                };
                groupStack.Children.Add(groupLabel);

                return new ViewCell { View = groupStack };
            }
        }
    }
}
