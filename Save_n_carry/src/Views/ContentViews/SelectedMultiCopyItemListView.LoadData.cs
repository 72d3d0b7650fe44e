/*
 * Fills the view's list control with copies of the given switch-time entries and a row template
 * built in code. LoadData clears the shared _ViewList, copies each entry into it, then builds a
 * DataTemplate whose labels bind to the copies' fields. Template, items and visibility are set on
 * CSListView in that order. The view model in CSListView's BindingContext is then updated
 * according to how many rows were loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        /// <summary>
        /// Set in the constructor and reused by every LoadData call; the same instance is handed to
        /// CSListView both as SortedCarrySaveList and as ItemsSource.
        /// </summary>
        readonly List<CarrySaveSwitchTimeList> _ViewList;
        public SelectedMultiCopyItemListView()
        {
            InitializeComponent();
            _ViewList = new List<CarrySaveSwitchTimeList>();
        }

        /// <summary>
        /// Methode zum Ziehen der Daten in die ListView (x)
        /// </summary>
        public void LoadData(List<CarrySaveSwitchTimeList> sortedCSList)
        {
            // Clearing first makes a repeated call replace the rows rather than append; with an
            // empty sortedCSList the list stays empty and the checks at the end apply.
            _ViewList.Clear();

            // Gehe alle Einträge durch und makiere sie mit grün bzw. grau (Ausgewählte und nicht ausgewählte)
            foreach (var item in sortedCSList)
            {
                // Each row is a new object, so the background set here does not touch the caller's
                // entry; every copy gets _ID -1 and a background from GetSWTBackgroundColor with
                // "#FFF" and the source item.
                CarrySaveSwitchTimeList copyList = new CarrySaveSwitchTimeList
                {
                    _ID = -1,
                    Firstname = item.Firstname,
                    Lastname = item.Lastname,
                    City = item.City,
                    _SelectedState = item._SelectedState,
                    _Schaltfunktion = item._Schaltfunktion,
                    _schaltzeit = item._schaltzeit,
                    _SWTBackgrounColor = GetSWTBackgroundColor("#FFF", item),
                    _kanal = item._kanal,
                    _SWTColor = item._SWTColor,
                    _wochentage = item._wochentage
                };
                _ViewList?.Add(copyList);
                // Runs once per entry but always assigns the same list reference; with no entries
                // it is never assigned.
                CSListView.SortedCarrySaveList = _ViewList;
            }

            #region DataTemplate

            // The factory runs for each cell the list creates, so every row gets its own labels
            // bound to that row's copied entry.
            DataTemplate dataTemplate = new DataTemplate(() =>
            {
                #region StackLayout
                StackLayout stackLayout = new StackLayout();
                Label kanal = new Label();
                Label schaltfunktion = new Label();
                Label farb = new Label();
                Label farb1 = new Label();
                Label title = new Label();
                Label city = new Label();
                Label days = new Label();
                // Two auto-height rows and four columns: two auto-width columns, then the
                // remaining width split 1:2 between columns 2 and 3.
                Grid grid = new Grid
                {
                    RowDefinitions =
                {
                new RowDefinition(){ Height = new GridLength(1,GridUnitType.Auto) },
                new RowDefinition(){ Height = new GridLength(1,GridUnitType.Auto)}
                },
                    ColumnDefinitions =
                {
                new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Auto)},
                new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Auto)},
                new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition(){Width = new GridLength(2,GridUnitType.Star) },
                }
                };

                // The transparent "|" labels draw nothing visible; they only give auto column 1 a
                // width between column 0 and column 2.
                farb.Text = "|";
                farb.TextColor = Color.Transparent;
                farb.VerticalOptions = LayoutOptions.Center;
                Grid.SetRow(farb, 0);
                Grid.SetColumn(farb, 1);
                grid.Children.Add(farb);
                farb1.Text = "|";
                farb1.TextColor = Color.Transparent;
                farb1.VerticalOptions = LayoutOptions.Center;
                Grid.SetRow(farb1, 1);
                Grid.SetColumn(farb1, 1);
                grid.Children.Add(farb1);
                // title stays empty and shares column 0 with kanal, both spanning the two rows.
                Grid.SetRow(title, 0);
                Grid.SetColumn(title, 0);
                Grid.SetRowSpan(title, 2);
                title.Text = "";
                title.VerticalOptions = LayoutOptions.Center;
                title.FontAttributes = FontAttributes.Bold;
                title.Margin = new Thickness(5, 0, 0, 0);

                grid.Children.Add(title);
                Grid.SetRow(kanal, 0);
                Grid.SetColumn(kanal, 0);
                Grid.SetRowSpan(kanal, 2);
                kanal.SetBinding(Label.TextProperty, "_kanal");
                kanal.HorizontalOptions = LayoutOptions.CenterAndExpand;
                kanal.VerticalOptions = LayoutOptions.Center;
                kanal.FontAttributes = FontAttributes.Bold;

                grid.Children.Add(kanal);
                schaltfunktion.SetBinding(Label.TextProperty, "_Schaltfunktion");
                schaltfunktion.FontAttributes = FontAttributes.Bold;
                schaltfunktion.VerticalOptions = LayoutOptions.Center;
                schaltfunktion.HorizontalOptions = LayoutOptions.CenterAndExpand;
                // Text colour is the entry's own _SWTColor, run through the converter.
                schaltfunktion.SetBinding(Label.TextColorProperty, new Binding { Path = "_SWTColor", Converter = (IValueConverter)this.Resources["colorconverter"] });
                Grid.SetRow(schaltfunktion, 0);
                Grid.SetRowSpan(schaltfunktion, 2);
                Grid.SetColumn(schaltfunktion, 2);

                grid.Children.Add(schaltfunktion);
                Grid.SetRow(city, 0);
                Grid.SetColumn(city, 3);
                Grid.SetRowSpan(city, 2);
                // The label named city shows the switch time in the widest column, across both
                // rows.
                city.SetBinding(Label.TextProperty, "_schaltzeit");
                city.FontAttributes = FontAttributes.Italic;
                city.VerticalOptions = LayoutOptions.Center;

                grid.Children.Add(city);
                // days sits in row 1 of column 2, where schaltfunktion also spans, so the two
                // share that cell.
                Grid.SetRow(days, 1);
                Grid.SetColumn(days, 2);
                days.FontAttributes = FontAttributes.Italic;
                days.SetBinding(Label.TextProperty, "_wochentage");

                grid.Children.Add(days);

                // Both colour bindings read "colorconverter" from this view's Resources when a
                // cell is built, so that resource has to be present.
                stackLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding { Path = "_SWTBackgrounColor", Converter = (IValueConverter)this.Resources["colorconverter"] });
                stackLayout.Children.Add(grid);
                #endregion

                return new ViewCell
                {
                    StyleId = "Item",
                    View = new StackLayout
                    {
                        Padding = new Thickness(3),
                        Children =
                                    {
                                        stackLayout
                                    }
                    }
                };
            });

            #endregion

            // The template is assigned before ItemsSource so rows are created with it; a plain
            // List raises no change events, so later edits to _ViewList are not picked up by the
            // control on their own.
            CSListView.ItemTemplate = dataTemplate;
            CSListView.ItemsSource = _ViewList;
            CSListView.IsVisible = true;
            // Acts only when the BindingContext is a SelectedMultiCopyVM; with no rows the normal
            // text is cleared and a long alert is shown.
            if (CSListView.BindingContext is SelectedMultiCopyVM vm && _ViewList.Count == 0)
            {
                vm.SelectMultiCopyNormalText = "";
                DependencyService.Get<IMessageBox>().LongAlert("No Channel not found!");
            }
            // Eight or more rows set the view model's flag to scroll to the end.
            if (CSListView.BindingContext is SelectedMultiCopyVM vm2 && _ViewList.Count >= 8)
                vm2.IsCallingScrollToEnd = true;

            // For an empty list this follows the alert above: the all-user active state is turned
            // off and DeleteMultiCopyUser is called.
            if (CSListView.BindingContext is SelectedMultiCopyVM vm4 && _ViewList.Count <= 0)
            {
                vm4.AllUserActiveState = false;
                vm4.DeleteMultiCopyUser();
            }
        }
    }
}
