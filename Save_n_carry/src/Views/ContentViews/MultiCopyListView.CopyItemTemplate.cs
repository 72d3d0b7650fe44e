/*
 * Builds the row template for the copy list in code rather than markup. Each cell is a two-row
 * grid of labels bound by property name to the row's item, and its text and background colours
 * pass through a converter found by key. CreateCopyItemCell is the template's factory. It first
 * calls FindStaticResource, which searches this view, then its ancestors, then the application.
 * The converter is resolved when each cell is made, so the result depends on where the view sits
 * in the tree at that moment.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using ReactiveUI;
using System.Linq.Expressions;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
        public MultiCopyListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read returns a new DataTemplate that calls CreateCopyItemCell for every cell, so no
        /// views are shared between rows.
        /// </summary>
        private DataTemplate CopyItemTemplate => new DataTemplate(CreateCopyItemCell);

        /// <summary>
        /// Returns the value for key from the nearest dictionary holding it, or null if none does.
        /// A key defined at several levels resolves to the closest one, so a parent's entry hides
        /// the application's.
        /// </summary>
        private object FindStaticResource(string key)
        {
            Element element = this;
            while (element != null)
            {
                if (element is VisualElement visualElement
                    && visualElement.Resources != null
                    && visualElement.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                element = element.Parent;
            }

            if (Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }

            return null;
        }

        private ViewCell CreateCopyItemCell()
        {
            // A missing key, or a value that is not an IValueConverter, gives null here, and both
            // colour bindings then apply their source values with no conversion.
            var colorConverter = FindStaticResource("colorconverter") as IValueConverter;

            // Transparent bars in column 1 of both rows take up width without showing, which
            // leaves a gap between column 0 and column 2.
            var divider = new Label
            {
                Text = "|", TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(divider, 0);
            Grid.SetColumn(divider, 1);

            var divider2 = new Label
            {
                Text = "|", TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(divider2, 1);
            Grid.SetColumn(divider2, 1);

            // Hidden, so column 0's width is set by schalttyp in row 1.
            var kanalName = new Label
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            kanalName.SetBinding(Label.TextProperty, "_kanal");
            Grid.SetRow(kanalName, 0);
            Grid.SetColumn(kanalName, 0);
            Grid.SetRowSpan(kanalName, 2);

            var schalttyp = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            schalttyp.SetBinding(Label.TextProperty, "_Schalttyp");
            Grid.SetRow(schalttyp, 1);
            Grid.SetColumn(schalttyp, 0);

            var schaltfunktion = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            schaltfunktion.SetBinding(Label.TextProperty, "_Schaltfunktion");
            // The converter's output for _SWTColor becomes the text colour.
            schaltfunktion.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(schaltfunktion, 0);
            Grid.SetColumn(schaltfunktion, 2);
            Grid.SetRowSpan(schaltfunktion, 2);

            var wochentag = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            wochentag.SetBinding(Label.TextProperty, "_wochentage");
            Grid.SetRow(wochentag, 0);
            Grid.SetColumn(wochentag, 0);

            var schaltzeit = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            schaltzeit.SetBinding(Label.TextProperty, "_schaltzeit");
            Grid.SetRow(schaltzeit, 1);
            Grid.SetColumn(schaltzeit, 0);

            // The row and column set on wochentag and schaltzeit refer to this nested grid, not
            // the outer one, so they stack in its single column.
            var dayGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Children = { wochentag, schaltzeit }
            };
            Grid.SetRow(dayGrid, 0);
            Grid.SetColumn(dayGrid, 3);
            Grid.SetRowSpan(dayGrid, 2);

            // Two columns sized to content, then star and 2-star share what is left; for example,
            // 300 units left gives 100 to column 2 and 200 to column 3.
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
                },
                Children = { divider, divider2, kanalName, schalttyp, schaltfunktion, dayGrid }
            };

            var background = new StackLayout
            {
                Children = { grid }
            };
            // The colour is set on this inner layout, so the outer layout's 3-unit padding stays
            // uncoloured around it.
            background.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

            // StyleId marks every cell as Item.
            var container = new ViewCell
            {
                StyleId = "Item",
                View = new StackLayout
                {
                    Padding = new Thickness(3),
                    Children = { background }
                }
            };

            return container;
        }
    }
}
