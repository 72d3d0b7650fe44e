/*
 * Builds the visual for one selected item in a multi-copy list and keeps a check box in step with
 * the item bound to the view. The constructor loads the XAML and subscribes to
 * BindingContextChanged, so each new non-null context, expected to be a clockData_Item, copies its
 * _isSelected flag into SWTCheckBox. CreateItemCell builds in code a ViewCell whose labels and
 * colors bind by path to members of the row's binding context. FindColorConverter supplies the
 * converter that those color bindings share, looking first in the view's own resources and then in
 * the application's.
 */
using Save_n_carry.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        public SelectedMultiCopyItemListView()
        {
            InitializeComponent();
            // Subscribing after InitializeComponent means SWTCheckBox already exists by the time
            // the handler can run.
            this.BindingContextChanged += SelectedMultiCopyItemListView_BindingContextChanged;
        }

        void SelectedMultiCopyItemListView_BindingContextChanged(object sender, EventArgs e)
        {
            // A cleared context leaves the check box in its last state.
            if (this.BindingContext == null)
                return;

            // The direct cast throws InvalidCastException if the context is any type other than
            // clockData_Item.
            clockData_Item item = (clockData_Item)this.BindingContext;

            // This copies the value once, from item to control, at the moment the context changes;
            // later changes to _isSelected are not picked up here.
            SWTCheckBox.IsChecked = item._isSelected;
        }

        /// <summary>
        /// The converter is found once and reused by every color binding, so all four color paths
        /// go through the same converter instance.
        /// </summary>
        ViewCell CreateItemCell()
        {
            IValueConverter colorConverter = FindColorConverter();

            ViewCell item = new ViewCell { StyleId = "Item" };

            StackLayout outerStack = new StackLayout { Padding = new Thickness(3) };

            StackLayout backgroundStack = new StackLayout();
            backgroundStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

            Grid mainGrid = new Grid();
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Columns 0 and 1 size to their content, and columns 2 and 3 share what is left 1:2;
            // with 300 units left over, column 2 gets 100 and column 3 gets 200.
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The transparent "|" labels give the Auto-sized column 1 a width in both rows, which
            // leaves a visible gap between the channel and the switch texts.
            Label separatorTop = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(separatorTop, 0);
            Grid.SetColumn(separatorTop, 1);
            mainGrid.Children.Add(separatorTop);

            Label separatorBottom = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(separatorBottom, 1);
            Grid.SetColumn(separatorBottom, 1);
            mainGrid.Children.Add(separatorBottom);

            // The span covers both rows, so the channel background fills the full height of the
            // row.
            Grid channelGrid = new Grid();
            Grid.SetRow(channelGrid, 0);
            Grid.SetColumn(channelGrid, 0);
            Grid.SetRowSpan(channelGrid, 2);
            channelGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTLabelBackgrounColor", converter: colorConverter));
            channelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            channelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            Label channelInnerLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(channelInnerLabel, 0);
            Grid.SetColumn(channelInnerLabel, 0);
            channelInnerLabel.SetBinding(Label.TextProperty, "_kanal");
            channelGrid.Children.Add(channelInnerLabel);
            mainGrid.Children.Add(channelGrid);

            // This label sits in the same cell as channelGrid and is added after it, so it is
            // drawn above it; both show _kanal with the same background binding.
            Label channelLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
            Grid.SetRowSpan(channelLabel, 2);
            channelLabel.SetBinding(Label.TextProperty, "_kanal");
            channelLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTLabelBackgrounColor", converter: colorConverter));
            mainGrid.Children.Add(channelLabel);

            // Column 2 stacks _Schalttyp in row 0 over _Schaltfunktion in row 1, and both take
            // their text color from _SWTColor.
            Label switchTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
            switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(switchTypeLabel, 0);
            Grid.SetColumn(switchTypeLabel, 2);
            mainGrid.Children.Add(switchTypeLabel);

            Label switchFunctionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
            switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(switchFunctionLabel, 1);
            Grid.SetColumn(switchFunctionLabel, 2);
            mainGrid.Children.Add(switchFunctionLabel);

            // The time grid spans both rows of column 3 and has its own two rows for _startDatum
            // over _schaltzeit.
            Grid timeGrid = new Grid();
            Grid.SetRow(timeGrid, 0);
            Grid.SetColumn(timeGrid, 3);
            Grid.SetRowSpan(timeGrid, 2);
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            Label startDateLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            startDateLabel.SetBinding(Label.TextProperty, "_startDatum");
            Grid.SetRow(startDateLabel, 0);
            Grid.SetColumn(startDateLabel, 0);
            timeGrid.Children.Add(startDateLabel);

            Label switchTimeLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center
            };
            switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
            Grid.SetRow(switchTimeLabel, 1);
            Grid.SetColumn(switchTimeLabel, 0);
            timeGrid.Children.Add(switchTimeLabel);

            mainGrid.Children.Add(timeGrid);
            backgroundStack.Children.Add(mainGrid);
            outerStack.Children.Add(backgroundStack);
            // The nesting runs cell, outer stack with a padding of 3, background stack, then main
            // grid, so the _SWTBackgrounColor color shows inside the padding.
            item.View = outerStack;

            return item;
        }

        /// <summary>
        /// A local entry under "colorconverter" overrides the application-wide one; the cast throws
        /// if the stored object is not an IValueConverter.
        /// </summary>
        IValueConverter FindColorConverter()
        {
            object converter;
            if (this.Resources != null && this.Resources.TryGetValue("colorconverter", out converter))
                return (IValueConverter)converter;

            // With no local entry, the indexer throws if the key is missing from the application
            // resources as well.
            return (IValueConverter)Application.Current.Resources["colorconverter"];
        }
    }
}
