/*
 * Builds one list row as a ViewCell. A padded stack holds a styled frame, and the frame's
 * four-column grid shows a large bold label for _kanal, a centred label for _Schaltfunktion with a
 * converted text colour, and a nested grid of italic labels for _wochentage and _schaltzeit. The
 * cell gets three context actions. Each action takes its text and command from the BindingContext
 * of the element named "SchaltzeitenEinträge" and passes the row's own BindingContext as its
 * parameter. LoadDataTemplate finds those named elements through FindByName and the converter
 * through FindResource, and both lookups fall back on the objects in parentValues.
 */
#pragma warning disable 1591

namespace Save_n_carry.Views.ContentViews {
    
    
    /// <summary>
    /// SWTListView
    /// </summary>
    public partial class SWTListView : global::Xamarin.Forms.ContentView {
        
        private sealed partial class ThreeActionRowTemplate {
            
            /// <summary>
            /// Creates every element first, then sets values and bindings, and then nests them from
            /// the inside out: the grids go into the frame, the frame into the inner stack, the
            /// inner stack into the padded outer stack, and the outer stack becomes the cell's
            /// View. Each call returns a new cell, typed as object.
            /// </summary>
            internal object LoadDataTemplate() {
                global::Xamarin.Forms.ViewCell __root = new global::Xamarin.Forms.ViewCell();
                // Each cell gets its own name scope, so the name "Item" registered below resolves
                // to this cell and not to the cell of another row.
                global::Xamarin.Forms.Internals.NameScope __ns = new global::Xamarin.Forms.Internals.NameScope();
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(__root, (global::Xamarin.Forms.Internals.INameScope)__ns);
                ((global::Xamarin.Forms.Internals.INameScope)(__ns)).RegisterName("Item", __root);
                // Sets StyleId only while it is still null, so a value that is already there is
                // kept.
                if (__root.StyleId == null) __root.StyleId = "Item";

                global::Xamarin.Forms.StackLayout __parentStack15 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.StackLayout __parentStack16 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Frame __parentFrame17 = new global::Xamarin.Forms.Frame();
                global::Xamarin.Forms.Grid __parentGrid18 = new global::Xamarin.Forms.Grid();
                global::Xamarin.Forms.Label _separatorTop = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label _separatorBottom = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label _kanal = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label _Schaltfunktion = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Grid _timeGrid = new global::Xamarin.Forms.Grid();
                global::Xamarin.Forms.Label _wochentage = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label _schaltzeit = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.MenuItem __menuForitem19 = new global::Xamarin.Forms.MenuItem();
                global::Xamarin.Forms.MenuItem __menuForitem21 = new global::Xamarin.Forms.MenuItem();
                global::Xamarin.Forms.MenuItem __menuForitem23 = new global::Xamarin.Forms.MenuItem();

                // "SchaltzeitenEinträge" is not registered in this cell's scope, so finding it
                // depends on the entries of parentValues; if none of their scopes holds the name,
                // this is null.
                object __listReference = FindByName("SchaltzeitenEinträge", __ns);
                // "Item" was registered on __root just above, so the local scope finds the cell
                // itself before any parent is searched.
                object __itemReference = FindByName("Item", __ns);

                // For each menu item, the item's BindingContext is rebound to the list element's
                // BindingContext, so the text and command paths resolve against that context and
                // not against the row's data. The command parameter reads the cell's
                // BindingContext instead, which is the row's data.
                __menuForitem19.SetBinding(global::Xamarin.Forms.MenuItem.TextProperty, new global::Xamarin.Forms.Binding("DeleteText"));
                __menuForitem19.SetBinding(global::Xamarin.Forms.BindableObject.BindingContextProperty, new global::Xamarin.Forms.Binding("BindingContext", source: __listReference));
                __menuForitem19.SetBinding(global::Xamarin.Forms.MenuItem.CommandProperty, new global::Xamarin.Forms.Binding("DeleteItem_ClickCommand"));
                __menuForitem19.SetBinding(global::Xamarin.Forms.MenuItem.CommandParameterProperty, new global::Xamarin.Forms.Binding("BindingContext", source: __itemReference));
                // Only this first action, bound to DeleteText and DeleteItem_ClickCommand, is
                // marked destructive.
                __menuForitem19.SetValue(global::Xamarin.Forms.MenuItem.IsDestructiveProperty, true);
                ((global::Xamarin.Forms.Cell)__root).ContextActions.Add(__menuForitem19);

                // Same wiring as the first action, with CopyText and CopyItem_ClickCommand, and
                // not destructive.
                __menuForitem21.SetBinding(global::Xamarin.Forms.MenuItem.TextProperty, new global::Xamarin.Forms.Binding("CopyText"));
                __menuForitem21.SetBinding(global::Xamarin.Forms.BindableObject.BindingContextProperty, new global::Xamarin.Forms.Binding("BindingContext", source: __listReference));
                __menuForitem21.SetBinding(global::Xamarin.Forms.MenuItem.CommandProperty, new global::Xamarin.Forms.Binding("CopyItem_ClickCommand"));
                __menuForitem21.SetBinding(global::Xamarin.Forms.MenuItem.CommandParameterProperty, new global::Xamarin.Forms.Binding("BindingContext", source: __itemReference));
                __menuForitem21.SetValue(global::Xamarin.Forms.MenuItem.IsDestructiveProperty, false);
                ((global::Xamarin.Forms.Cell)__root).ContextActions.Add(__menuForitem21);

                // The third action's text path is "MultiDelete" and its command is
                // MultiDelete_ClickCommand; it is also not destructive.
                __menuForitem23.SetBinding(global::Xamarin.Forms.MenuItem.TextProperty, new global::Xamarin.Forms.Binding("MultiDelete"));
                __menuForitem23.SetBinding(global::Xamarin.Forms.BindableObject.BindingContextProperty, new global::Xamarin.Forms.Binding("BindingContext", source: __listReference));
                __menuForitem23.SetBinding(global::Xamarin.Forms.MenuItem.CommandProperty, new global::Xamarin.Forms.Binding("MultiDelete_ClickCommand"));
                __menuForitem23.SetBinding(global::Xamarin.Forms.MenuItem.CommandParameterProperty, new global::Xamarin.Forms.Binding("BindingContext", source: __itemReference));
                __menuForitem23.SetValue(global::Xamarin.Forms.MenuItem.IsDestructiveProperty, false);
                ((global::Xamarin.Forms.Cell)__root).ContextActions.Add(__menuForitem23);

                // The outer stack has a uniform padding of 3 on every side of the inner stack.
                __parentStack16.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(3.0));

                // The background colour comes from _SWTBackgrounColor through the "colorconverter"
                // resource. If FindResource returns null, no converter is used. If it returns an
                // object that is not an IValueConverter, the cast throws InvalidCastException.
                __parentStack15.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Binding("_SWTBackgrounColor", converter: (global::Xamarin.Forms.IValueConverter)FindResource("colorconverter")));

                // A dynamic resource, so the frame's style follows "OEMFrameItemStyle" and updates
                // if that resource is replaced later.
                __parentFrame17.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "OEMFrameItemStyle");

                // Two auto-height rows and four columns: columns 0 and 1 are sized to their
                // content, and columns 2 and 3 split the remaining width 1:2. For example, 300
                // units left over become 100 for column 2 and 200 for column 3.
                __parentGrid18.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
                __parentGrid18.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
                __parentGrid18.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });
                __parentGrid18.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });
                __parentGrid18.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });
                __parentGrid18.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(2, global::Xamarin.Forms.GridUnitType.Star) });

                // Both separators show a transparent "|", so they take up space in column 1, one
                // in each row, without being seen.
                _separatorTop.SetValue(global::Xamarin.Forms.Label.TextProperty, "|");
                _separatorTop.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Transparent);
                _separatorTop.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                _separatorTop.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                _separatorTop.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __parentGrid18.Children.Add(_separatorTop);

                _separatorBottom.SetValue(global::Xamarin.Forms.Label.TextProperty, "|");
                _separatorBottom.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Transparent);
                _separatorBottom.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                _separatorBottom.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                _separatorBottom.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __parentGrid18.Children.Add(_separatorBottom);

                _kanal.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                _kanal.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                // Spanning both rows lets the channel label centre vertically across the whole
                // height of the row.
                _kanal.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                _kanal.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("_kanal"));
                // Uses the platform's Large named size for a Label, so the actual size depends on
                // the device.
                _kanal.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Large, typeof(global::Xamarin.Forms.Label)));
                _kanal.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                _kanal.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, global::Xamarin.Forms.FontAttributes.Bold);
                // A left margin of 5 keeps the text off the frame's left edge.
                _kanal.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5, 0, 0, 0));
                __parentGrid18.Children.Add(_kanal);

                _Schaltfunktion.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("_Schaltfunktion"));
                // Centred within the star-sized column 2, and free to expand into the rest of that
                // column.
                _Schaltfunktion.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
                _Schaltfunktion.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, global::Xamarin.Forms.FontAttributes.Bold);
                _Schaltfunktion.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                // The text colour comes from _SWTColor through the same converter lookup as the
                // background, with the same null and cast behaviour.
                _Schaltfunktion.SetBinding(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Binding("_SWTColor", converter: (global::Xamarin.Forms.IValueConverter)FindResource("colorconverter")));
                _Schaltfunktion.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                _Schaltfunktion.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                _Schaltfunktion.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                __parentGrid18.Children.Add(_Schaltfunktion);

                // The nested grid spans both outer rows in column 3, and its own two auto rows put
                // the weekdays above the switching time.
                _timeGrid.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                _timeGrid.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
                _timeGrid.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                _timeGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
                _timeGrid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
                _timeGrid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });

                _wochentage.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("_wochentage"));
                _wochentage.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                _wochentage.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, global::Xamarin.Forms.FontAttributes.Italic);
                _wochentage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                _wochentage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                _timeGrid.Children.Add(_wochentage);

                _schaltzeit.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("_schaltzeit"));
                _schaltzeit.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                _schaltzeit.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, global::Xamarin.Forms.FontAttributes.Italic);
                _schaltzeit.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                _schaltzeit.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                _timeGrid.Children.Add(_schaltzeit);

                // All children are added to the grids before the outer grid is set as the frame's
                // content; the nesting then finishes up to the cell.
                __parentGrid18.Children.Add(_timeGrid);
                __parentFrame17.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, __parentGrid18);
                __parentStack15.Children.Add(__parentFrame17);
                __parentStack16.Children.Add(__parentStack15);
                __root.View = __parentStack16;
                return __root;
            }

            /// <summary>
            /// Searches the given scope first. Then it goes through parentValues in order, skipping
            /// entries that are not a BindableObject and entries with no name scope, and returns
            /// the first match. It returns null when nothing is found, so callers may get a null
            /// reference.
            /// </summary>
            private object FindByName(string name, global::Xamarin.Forms.Internals.INameScope scope) {
                object found = scope.FindByName(name);
                if (found != null) return found;
                foreach (object parent in parentValues) {
                    global::Xamarin.Forms.BindableObject bindable = parent as global::Xamarin.Forms.BindableObject;
                    if (bindable == null) continue;
                    global::Xamarin.Forms.Internals.INameScope parentScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(bindable);
                    found = parentScope?.FindByName(name);
                    if (found != null) return found;
                }
                return null;
            }

            /// <summary>
            /// Goes through parentValues in order and returns the first value stored under the key.
            /// A parent whose dictionary lacks the key does not stop the search. After that it
            /// tries Application.Current, and it returns null if the key is found nowhere.
            /// </summary>
            private object FindResource(string key) {
                foreach (object parent in parentValues) {
                    // A VisualElement parent gives its own Resources; otherwise an Application
                    // parent gives its Resources; any other object gives null and is skipped.
                    global::Xamarin.Forms.ResourceDictionary resources = (parent as global::Xamarin.Forms.VisualElement)?.Resources ?? (parent as global::Xamarin.Forms.Application)?.Resources;
                    object value;
                    if (resources != null && resources.TryGetValue(key, out value)) return value;
                }
                object appValue;
                // The null check on Application.Current lets the lookup end with null instead of
                // throwing when no application instance exists.
                if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out appValue)) return appValue;
                return null;
            }
        }
    }
}

#pragma warning restore 1591
