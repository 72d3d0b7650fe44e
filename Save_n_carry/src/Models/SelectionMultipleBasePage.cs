/*
 * Shows a list of items as rows with switches so several can be picked at once, then hands the
 * picked ones to a project view model for deletion and leaves the page. The constructor wraps
 * every item in a WrappedSelection that carries an IsSelected flag. Tapping a row, flipping its
 * Switch, or using either toolbar action changes those flags, and because the flag raises
 * PropertyChanged, each visible Switch follows. ListViewTemplateSelector picks one of seven row
 * layouts per item from boolean view flags on SWTForUIClass. GetSelection reads the flags back,
 * and the delete command passes that result to DeleteMultiItems before popping the page off the
 * navigation stack.
 */
using AppLanguages;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels.MasterDetailPages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace Save_n_carry.Models
{
    /// <summary>
    /// Generic full-page multi-select list. T is open, but the row template selector and the delete
    /// command both treat each item as SWTForUIClass, so the page is built for T set to that type.
    /// </summary>
    public class SelectionMultipleBasePage<T> : ContentPage
    {
        /// <summary>
        /// One wrapper per input item, in the same order. It is both the ListView's ItemsSource and
        /// the only store of selection state that GetSelection, SelectAll and SelectNone read or
        /// write.
        /// </summary>
        public List<WrappedSelection<T>> WrappedItems;

        /// <summary>
        /// items must not be null, since Select on it throws ArgumentNullException. An empty list
        /// gives an empty ListView, and a delete then passes an empty list on. The view model is
        /// captured by the delete command and used only when the button is pressed.
        /// </summary>
        public SelectionMultipleBasePage(List<T> items, ProjectViewModel masterDetailPageProjektViewModel)
        {
            WrappedItems = new List<WrappedSelection<T>>();
            // Every wrapper starts unselected, so the page always opens with all switches off.
            WrappedItems = items.Select(item => new WrappedSelection<T> { Item = item, IsSelected = false }).ToList();

            ListView listView = new ListView();
            // The rows bind to the wrappers rather than to the raw items. That is why the template
            // bindings use paths "Item._..." for the item's data and "IsSelected" for the switch.
            listView.ItemsSource = WrappedItems;
            // One selector per page; it chooses a template for each wrapper as that wrapper's cell
            // is built, see OnSelectTemplate.
            listView.ItemTemplate = new ListViewTemplateSelector();
            // Lets each cell take the height its grid measures, instead of one fixed row height
            // shared by every cell.
            listView.HasUnevenRows = true;


            // Tapping a row toggles its flag instead of leaving a highlighted selection. Example:
            // a row with IsSelected false is tapped, becomes true and its Switch turns on; tapping
            // it again sets it back to false.
            listView.ItemSelected += (sender, e) =>
            {
                // Clearing SelectedItem below raises ItemSelected again with a null item. This
                // return stops that second call from casting null and toggling anything.
                if (e.SelectedItem == null) return;

                // Every ItemsSource entry is a WrappedSelection<T>, so this cast holds for any
                // tapped row.
                var wrappedSelection = (WrappedSelection<T>)e.SelectedItem;
                // Clearing SelectedItem right after removes the highlight, so the next tap on the
                // same row counts as a new selection and fires this handler again. Without the
                // clear, a second tap on an already selected row would raise nothing.
                wrappedSelection.IsSelected = !wrappedSelection.IsSelected;
                ((ListView)sender).SelectedItem = null;
            };



            // Vertical stack: the ListView goes in first, and the delete button added after it
            // sits beneath.
            StackLayout stackLayout = new StackLayout();

            stackLayout.Children.Add(listView);

            // Centered at the end of the stack with a transparent background. The text color comes
            // from OEMModel's button color string, and the label from the localized resources.
            Button deleteButton = new Button
            {
                Text = AppLanguages.AppResources.Localization.deleteText,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                TextColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor),
            };
            // Order matters: the selection is read and deleted through the view model first, and
            // only then is the page popped. The as-cast gives a list only when T is SWTForUIClass;
            // for any other T it yields null, and null is what DeleteMultiItems receives. With
            // nothing selected, an empty list is passed.
            deleteButton.Command = new Command(() =>
            {
                //close Page
                List<SWTForUIClass> swtForUIClasses = this.GetSelection() as List<SWTForUIClass>;
                // Removal happens in the shared view model; this page's own WrappedItems list is
                // left unchanged.
                masterDetailPageProjektViewModel.DeleteMultiItems(swtForUIClasses);
                // Not awaited: CloseCurrentPage is async void, so the command returns while the
                // pop may still be running.
                CloseCurrentPage();
            });

            // Added after the ListView, so it appears beneath the rows.
            stackLayout.Children.Add(deleteButton);

            Content = stackLayout; // Verwenden Sie das StackLayout statt des ListView


            // Fügen Sie die "Alle" und "Keine"-Buttons hinzu
            ToolbarItems.Add(new ToolbarItem(AppLanguages.AppResources.Localization.Alle, null, () =>
            {
                // The toolbar item titled with Localization.Alle turns every row's flag on. Each
                // switch whose value changes updates through PropertyChanged.
                SelectAll();
            }, ToolbarItemOrder.Primary, 0));

            // Both toolbar items are Primary with priority 0, so they appear in the order they
            // were added.
            ToolbarItems.Add(new ToolbarItem(AppLanguages.AppResources.Localization.Keine, null, () =>
            {
                // Clears every flag. Switches that are already off raise nothing, because the
                // setter ignores unchanged values.
                SelectNone();
            }, ToolbarItemOrder.Primary, 0));
        }

        /// <summary>
        /// Marks every wrapper selected. Only flags that actually change raise PropertyChanged;
        /// with 5 rows of which 2 are already on, 3 notifications fire.
        /// </summary>
        private void SelectAll()
        {
            foreach (var item in WrappedItems)
            {
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// Mirror of SelectAll. The list itself is not modified, only each wrapper's flag.
        /// </summary>
        private void SelectNone()
        {
            foreach (var item in WrappedItems)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Builds a fresh list on each call, keeping WrappedItems order and skipping unselected
        /// wrappers. Nothing selected gives an empty list, never null. Example: items A, B, C with
        /// only A and C selected give [A, C].
        /// </summary>
        public List<T> GetSelection()
        {
            return WrappedItems.Where(item => item.IsSelected).Select(wrappedItem => wrappedItem.Item).ToList();
        }

        /// <summary>
        /// Pairs one item with a selection flag that the row's Switch binds to. Its type parameter
        /// T1 is separate from the page's T, and the page instantiates it only with T. Item is a
        /// plain auto-property that raises no notification, so replacing it after the row appears
        /// does not refresh the cell.
        /// </summary>
        public class WrappedSelection<T1> : INotifyPropertyChanged
        {
            public T1 Item { get; set; }
            /// <summary>
            /// Starts false, matching the unselected state the constructor sets.
            /// </summary>
            private bool isSelected;

            public bool IsSelected
            {
                get { return isSelected; }
                // Writes and notifies only on a real change, so assigning the current value does
                // nothing. This keeps SelectAll and SelectNone quiet for rows already in the
                // target state. It also ends the round trip between the two-way Switch binding and
                // this property after one pass.
                set
                {
                    if (isSelected != value)
                    {
                        isSelected = value;
                        // The name string must match the property name exactly, because bindings
                        // on "IsSelected" react only to that name. No null check is needed, since
                        // the event always holds at least the empty handler.
                        PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
                    }
                }
            }

            /// <summary>
            /// Initialised with an empty handler, so raising the event works even before any
            /// binding has subscribed.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged = delegate { };
        }
        /// <summary>
        /// Holds seven row layouts, built once, and picks one per item in OnSelectTemplate. Each
        /// layout is a two-row grid with four columns sized Auto, 1*, 2*, Auto. Channel text goes
        /// in column 0, type and function text in column 1, time, date and day details in column 2,
        /// and the Switch in column 3. Columns 0, 1 and 3 can span both rows. Example: if the Auto
        /// columns take 80 units of 380, the remaining 300 split 100 and 200 between columns 1 and
        /// 2.
        /// </summary>
        public class ListViewTemplateSelector : DataTemplateSelector
        {
            /// <summary>
            /// Also the fallback when none of the item's view flags is true.
            /// </summary>
            public DataTemplate DefaultView { get; set; }
            public DataTemplate SC1813EasyView { get; set; }
            public DataTemplate PermanentView { get; set; }
            public DataTemplate DefaultImpulsView { get; set; }
            public DataTemplate ZusatzImpulsView { get; set; }
            public DataTemplate AktivierungView { get; set; }
            public DataTemplate ZusatzView { get; set; }

            /// <summary>
            /// Each DataTemplate stores a factory. The lambda runs each time the ListView needs a
            /// new cell, so every cell gets its own labels, switch and converter instances.
            /// </summary>
            public ListViewTemplateSelector()
            {
                DefaultView = new DataTemplate(() =>
                {
                    var nameLabel = new Label();
                    // Paths start at the wrapper, so "Item._kanal" reads member _kanal of the
                    // wrapped item. It is shown bold and centered in column 0 across both rows.
                    nameLabel.SetBinding(Label.TextProperty, "Item._kanal");
                    nameLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel.FontAttributes = FontAttributes.Bold;

                    var nameLabel3 = new Label();
                    nameLabel3.SetBinding(Label.TextProperty, "Item._Schalttyp");
                    nameLabel3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.FontAttributes = FontAttributes.Bold;
                    nameLabel3.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var nameLabel1 = new Label();
                    nameLabel1.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    nameLabel1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.FontAttributes = FontAttributes.Bold;
                    // Color is bound separately from text: _SWTColor passes through
                    // StringToColorConverter into TextColor, so the function text takes the item's
                    // color.
                    nameLabel1.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var emailLabel = new Label();
                    // Shown in italic in row 1 of column 2, beneath the weekday text.
                    emailLabel.SetBinding(Label.TextProperty, "Item._schaltzeit");
                    emailLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    emailLabel.FontAttributes = FontAttributes.Italic;

                    var emailLabel1 = new Label();
                    emailLabel1.SetBinding(Label.TextProperty, "Item._wochentage");
                    emailLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    emailLabel1.FontAttributes = FontAttributes.Italic;

                    var checkBox = new Switch();
                    // Switch.IsToggled binds two-way by default, so flipping the switch writes
                    // IsSelected directly. Tap-to-toggle and the toolbar actions reach the switch
                    // the other way, through PropertyChanged.
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    // Padding is 10 on the left and 5 at the bottom; column widths are as
                    // described on the selector.
                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto},
                            new RowDefinition { Height = GridLength.Auto }
                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition{Width=GridLength.Auto},
                            new ColumnDefinition {Width= new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition {Width= new GridLength(2, GridUnitType.Star) },
                            new ColumnDefinition { Width = GridLength.Auto }
                        }
                    };

                    // With four numbers, Children.Add takes left, right, top and bottom, with
                    // right and bottom exclusive. So (0, 1, 0, 2) places the label in column 0
                    // across rows 0 and 1.
                    grid.Children.Add(nameLabel, 0, 1, 0, 2);
                    grid.Children.Add(nameLabel1, 1, 2, 0, 2);
                    // With two numbers, the arguments are column then row: weekdays go to column
                    // 2, row 0, and the switching time goes beneath them in row 1.
                    grid.Children.Add(emailLabel1, 2, 0);
                    grid.Children.Add(emailLabel, 2, 1);
                    // Columns 3 to 4 and rows 0 to 2 put the switch at the right edge, spanning
                    // the whole cell height.
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    // ListView rows need a Cell, so the grid is wrapped in a ViewCell.
                    return new ViewCell { View = grid };
                });





                // Compact layout with only the function text (column 1, both rows) and _schaltzeit
                // (column 2, row 1). Column 0 gets no child, so as an Auto column it takes no
                // width.
                SC1813EasyView = new DataTemplate(() =>
                {
                    // Shows _Schaltfunktion, colored through _SWTColor like the other function
                    // labels.
                    var wochentageLabel = new Label();
                    wochentageLabel.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    wochentageLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    wochentageLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    wochentageLabel.FontAttributes = FontAttributes.Bold;
                    wochentageLabel.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var schaltzeitLabel = new Label();
                    schaltzeitLabel.SetBinding(Label.TextProperty, "Item._schaltzeit");
                    schaltzeitLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    schaltzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    schaltzeitLabel.FontAttributes = FontAttributes.Italic;

                    var checkBox = new Switch();
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }

                },
                        ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },

                    new ColumnDefinition { Width = GridLength.Auto }
                }
                    };

                    grid.Children.Add(wochentageLabel, 1, 2, 0, 2);
                    // Row 0 of column 2 stays empty, so the time sits on the lower line.
                    grid.Children.Add(schaltzeitLabel, 2, 1);
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    return new ViewCell { View = grid };
                });


                // Start and stop layout: row 0 of column 2 holds start date and start time, and
                // row 1 holds stop date and stop time. Each pair sits in its own small grid.
                PermanentView = new DataTemplate(() =>
                {
                    var kanalLabel = new Label();
                    kanalLabel.SetBinding(Label.TextProperty, "Item._kanal");
                    kanalLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.FontAttributes = FontAttributes.Bold;

                    var nameLabel3 = new Label();
                    nameLabel3.SetBinding(Label.TextProperty, "Item._Schalttyp");
                    nameLabel3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.FontAttributes = FontAttributes.Bold;
                    nameLabel3.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var nameLabel1 = new Label();
                    nameLabel1.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    nameLabel1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.FontAttributes = FontAttributes.Bold;
                    nameLabel1.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var startzeitLabel = new Label();
                    // The string format wraps the value: a _schaltzeit of X displays as "(X) -".
                    // The stop label below shows Y as "(Y)", so the two lines read start date "(X)
                    // -" and stop date "(Y)".
                    startzeitLabel.SetBinding(Label.TextProperty, "Item._schaltzeit", stringFormat: "({0}) -");//Starzeit
                    startzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    startzeitLabel.FontAttributes = FontAttributes.Italic;

                    var stopzeitLabel = new Label();
                    stopzeitLabel.SetBinding(Label.TextProperty, "Item._stopZeit", stringFormat: "({0})");//StopZeit
                    stopzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    stopzeitLabel.FontAttributes = FontAttributes.Italic;

                    var wochentageLabel = new Label();
                    // _startDatum sits in the upper pair and _stopDatum in the lower, next to
                    // their matching times.
                    wochentageLabel.SetBinding(Label.TextProperty, "Item._startDatum");//Startdatum
                    wochentageLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    wochentageLabel.FontAttributes = FontAttributes.Italic;

                    var wochentageLabel1 = new Label();
                    wochentageLabel1.SetBinding(Label.TextProperty, "Item._stopDatum");//StopDatum
                    wochentageLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    wochentageLabel1.FontAttributes = FontAttributes.Italic;


                    var checkBox = new Switch();
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    // Two Auto columns place the date and time labels side by side at their
                    // natural widths inside column 2. cGrid does the same for the stop pair.
                    var rightGrid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto },

                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = GridLength.Auto },

                        }
                    };

                    var cGrid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto },

                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = GridLength.Auto },

                        }
                    };

                    rightGrid.Children.Add(wochentageLabel, 0, 0);
                    rightGrid.Children.Add(startzeitLabel, 1, 0);
                    cGrid.Children.Add(wochentageLabel1, 0, 0);
                    cGrid.Children.Add(stopzeitLabel, 1, 0);


                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                        ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
                    };

                    // Unlike DefaultView, type and function each take one row of column 1:
                    // _Schalttyp on top and _Schaltfunktion beneath.
                    grid.Children.Add(kanalLabel, 0, 1, 0, 2);
                    grid.Children.Add(nameLabel3, 1, 0);
                    grid.Children.Add(nameLabel1, 1, 1);
                    grid.Children.Add(rightGrid, 2, 0);
                    grid.Children.Add(cGrid, 2, 1);
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    return new ViewCell { View = grid };
                });

                // Impulse layout: column 2 shows weekdays on top and, below them, _schaltzeit
                // followed by _Impuls side by side through rightGrid.
                DefaultImpulsView = new DataTemplate(() =>
                {
                    var kanalLabel = new Label();
                    kanalLabel.SetBinding(Label.TextProperty, "Item._kanal");
                    kanalLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.FontAttributes = FontAttributes.Bold;

                    var nameLabel3 = new Label();
                    nameLabel3.SetBinding(Label.TextProperty, "Item._Schalttyp");
                    nameLabel3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.FontAttributes = FontAttributes.Bold;
                    nameLabel3.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var nameLabel1 = new Label();
                    nameLabel1.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    nameLabel1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.FontAttributes = FontAttributes.Bold;
                    nameLabel1.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var startzeitLabel = new Label();
                    startzeitLabel.SetBinding(Label.TextProperty, "Item._schaltzeit");
                    startzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    startzeitLabel.FontAttributes = FontAttributes.Italic;

                    var stopzeitLabel = new Label();
                    // _Impuls is shown without a format string, right after the switching time.
                    stopzeitLabel.SetBinding(Label.TextProperty, "Item._Impuls");
                    stopzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    stopzeitLabel.FontAttributes = FontAttributes.Italic;

                    var wochentageLabel = new Label();
                    wochentageLabel.SetBinding(Label.TextProperty, "Item._wochentage");
                    wochentageLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    wochentageLabel.FontAttributes = FontAttributes.Italic;

                    var checkBox = new Switch();
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    var rightGrid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto },

                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = GridLength.Auto },

                        }
                    };

                    // Time first, then _Impuls, each at its natural width.
                    rightGrid.Children.Add(startzeitLabel, 0, 0);
                    rightGrid.Children.Add(stopzeitLabel, 1, 0);


                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                        ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
                    };

                    grid.Children.Add(kanalLabel, 0, 1, 0, 2);
                    grid.Children.Add(nameLabel1, 1, 2, 0, 2);
                    grid.Children.Add(wochentageLabel, 2, 0);
                    grid.Children.Add(rightGrid, 2, 1);
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    return new ViewCell { View = grid };
                });
                // Column 1 has type above function. Column 2 has _startDatum on top, with
                // _schaltzeit and _Impuls side by side beneath.
                ZusatzImpulsView = new DataTemplate(() =>
                {
                    var kanalLabel = new Label();
                    kanalLabel.SetBinding(Label.TextProperty, "Item._kanal");
                    kanalLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.FontAttributes = FontAttributes.Bold;

                    var nameLabel3 = new Label();
                    nameLabel3.SetBinding(Label.TextProperty, "Item._Schalttyp");
                    nameLabel3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.FontAttributes = FontAttributes.Bold;
                    nameLabel3.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var nameLabel1 = new Label();
                    nameLabel1.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    nameLabel1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.FontAttributes = FontAttributes.Bold;
                    nameLabel1.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var startzeitLabel = new Label();
                    startzeitLabel.SetBinding(Label.TextProperty, "Item._schaltzeit");
                    startzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    startzeitLabel.FontAttributes = FontAttributes.Italic;

                    var stopzeitLabel = new Label();
                    stopzeitLabel.SetBinding(Label.TextProperty, "Item._Impuls");
                    stopzeitLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    stopzeitLabel.FontAttributes = FontAttributes.Italic;

                    var wochentageLabel = new Label();
                    wochentageLabel.SetBinding(Label.TextProperty, "Item._startDatum");
                    wochentageLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    wochentageLabel.FontAttributes = FontAttributes.Italic;

                    var checkBox = new Switch();
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    var rightGrid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto },

                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Auto },
                            new ColumnDefinition { Width = GridLength.Auto },

                        }
                    };

                    rightGrid.Children.Add(startzeitLabel, 0, 0);
                    rightGrid.Children.Add(stopzeitLabel, 1, 0);


                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                        ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
                    };

                    grid.Children.Add(kanalLabel, 0, 1, 0, 2);
                    grid.Children.Add(nameLabel3, 1, 0);
                    grid.Children.Add(nameLabel1, 1, 1);
                    grid.Children.Add(wochentageLabel, 2, 0);
                    grid.Children.Add(rightGrid, 2, 1);
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    return new ViewCell { View = grid };
                });

                // Same placement as DefaultView. The only difference is that the time and weekday
                // labels are also centered horizontally.
                AktivierungView = new DataTemplate(() =>
                {
                    var kanalLabel = new Label();
                    kanalLabel.SetBinding(Label.TextProperty, "Item._kanal");
                    kanalLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.FontAttributes = FontAttributes.Bold;

                    var nameLabel3 = new Label();
                    nameLabel3.SetBinding(Label.TextProperty, "Item._Schalttyp");
                    nameLabel3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.FontAttributes = FontAttributes.Bold;
                    nameLabel3.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var nameLabel1 = new Label();
                    nameLabel1.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    nameLabel1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel1.FontAttributes = FontAttributes.Bold;
                    nameLabel1.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var emailLabel = new Label();
                    emailLabel.SetBinding(Label.TextProperty, "Item._schaltzeit");
                    emailLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    emailLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    emailLabel.FontAttributes = FontAttributes.Italic;

                    var emailLabel1 = new Label();
                    emailLabel1.SetBinding(Label.TextProperty, "Item._wochentage");
                    emailLabel1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    emailLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    emailLabel1.FontAttributes = FontAttributes.Italic;

                    var checkBox = new Switch();
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                        {
                            new RowDefinition { Height = GridLength.Auto},
                            new RowDefinition { Height = GridLength.Auto }
                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition{Width=GridLength.Auto},
                            new ColumnDefinition {Width= new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition {Width= new GridLength(2, GridUnitType.Star) },
                            new ColumnDefinition { Width = GridLength.Auto }
                        }
                    };

                    grid.Children.Add(kanalLabel, 0, 1, 0, 2);
                    grid.Children.Add(nameLabel1, 1, 2, 0, 2);
                    grid.Children.Add(emailLabel1, 2, 0);
                    grid.Children.Add(emailLabel, 2, 1);
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    return new ViewCell { View = grid };
                });

                // Column 1 has type above function, and column 2 has _startDatum above
                // _schaltzeit.
                ZusatzView = new DataTemplate(() =>
                {
                    var kanalLabel = new Label();
                    kanalLabel.SetBinding(Label.TextProperty, "Item._kanal");
                    kanalLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    kanalLabel.FontAttributes = FontAttributes.Bold;

                    var nameLabel3 = new Label();
                    nameLabel3.SetBinding(Label.TextProperty, "Item._Schalttyp");
                    nameLabel3.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel3.FontAttributes = FontAttributes.Bold;
                    nameLabel3.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var nameLabel2 = new Label();
                    nameLabel2.SetBinding(Label.TextProperty, "Item._Schaltfunktion");
                    nameLabel2.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel2.VerticalOptions = LayoutOptions.CenterAndExpand;
                    nameLabel2.FontAttributes = FontAttributes.Bold;
                    nameLabel2.SetBinding(Label.TextColorProperty, "Item._SWTColor", converter: new StringToColorConverter());

                    var siderLabel = new Label();
                    siderLabel.SetBinding(Label.TextProperty, "Item._schaltzeit");
                    siderLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    siderLabel.FontAttributes = FontAttributes.Italic;

                    var dayLabel = new Label();
                    dayLabel.SetBinding(Label.TextProperty, "Item._startDatum");
                    dayLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    dayLabel.FontAttributes = FontAttributes.Italic;

                    var checkBox = new Switch();
                    checkBox.SetBinding(Switch.IsToggledProperty, "IsSelected");
                    checkBox.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    checkBox.VerticalOptions = LayoutOptions.CenterAndExpand;

                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 0, 0, 5),
                        RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto }
                },
                        ColumnDefinitions =
                {
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition {Width= new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition {Width= new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                    };

                    grid.Children.Add(kanalLabel, 0, 1, 0, 2);
                    grid.Children.Add(nameLabel3, 1, 0);
                    grid.Children.Add(nameLabel2, 1, 1);
                    grid.Children.Add(dayLabel, 2, 0);
                    grid.Children.Add(siderLabel, 2, 1);
                    grid.Children.Add(checkBox, 3, 4, 0, 2);

                    return new ViewCell { View = grid };
                });
            }

            /// <summary>
            /// Called for each wrapper as its cell is created. It checks the view flags on the
            /// wrapped SWTForUIClass in a fixed order and returns the template of the first flag
            /// that is true, or DefaultView if none is. Example: an item with both _PermanentView
            /// and _ZusatzView true gets PermanentView, since that check comes first. If Item is
            /// not an SWTForUIClass, SWTItem is null and the first flag read throws
            /// NullReferenceException.
            /// </summary>
            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            {
                // The ListView passes its ItemsSource entries, which are all WrappedSelection<T>,
                // so this cast succeeds for rows of this page.
                var SelectionItem = item as WrappedSelection<T>;
                var SWTItem = SelectionItem.Item as SWTForUIClass;
                var defaultTemplate = DefaultView;
                // A true _DefaultView gives the same template as the fallback, but it also stops
                // every later flag from being considered.
                if (SWTItem._DefaultView)
                {
                    defaultTemplate = DefaultView;
                }
                else if (SWTItem._SC1813easyView)
                {
                    defaultTemplate = SC1813EasyView;
                }
                else if (SWTItem._PermanentView)
                {
                    defaultTemplate = PermanentView;
                }
                else if (SWTItem._DefualtImpulsView)
                {
                    defaultTemplate = DefaultImpulsView;
                }
                else if (SWTItem._ZusatzImpulsView)
                {
                    defaultTemplate = ZusatzImpulsView;
                }
                else if (SWTItem._AktivierungView)
                {
                    defaultTemplate = AktivierungView;
                }
                else if (SWTItem._ZusatzView)
                {
                    defaultTemplate = ZusatzView;
                }
                // Exactly one template is returned per item; a later flag never overrides an
                // earlier one.
                return defaultTemplate;
            }
        }
        /// <summary>
        /// async void so the synchronous command can call it. It pops the top page of
        /// Application.Current.MainPage's navigation stack, which is this page only if it was
        /// pushed there and is still on top. PopAsync needs a navigation stack, such as the one a
        /// NavigationPage provides.
        /// </summary>
        async void CloseCurrentPage()
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
