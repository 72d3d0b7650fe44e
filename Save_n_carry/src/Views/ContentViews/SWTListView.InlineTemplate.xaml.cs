namespace Save_n_carry.Views.ContentViews
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Windows.Input;

    using Save_n_carry.Models;
    using Save_n_carry.Models.Converter;

    using Plugin.CreatePDF;
    using Plugin.FileSystem;
    using Plugin.OS_Version;
    using Plugin.Permissions;
    using Plugin.Permissions.Abstractions;


    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    /// <summary>
    /// Class <see cref="SWTListView"/>.
    /// Implements the <see cref="Xamarin.Forms.ContentView" />.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentView" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
        /// <summary>
        /// Delete Item_s Click Menu Item Command Property.
        /// </summary>
        public ICommand DeleteItem_ClickCommandProperty { get; set; }

        /// <summary>
        /// Copy (kopieren) Item_s Click Menu Item Command Property.
        /// </summary>
        public ICommand CopyItem_ClickCommandProperty { get; set; }

        /// <summary>
        /// Multi Delete (Löschen) Item_s Click Menu Item Command Property.
        /// </summary>
        public ICommand MultiDelete_ClickCommandProperty { get; set; }

        /// <summary>
        /// Multi Copy (Kopieren) Item_s Click Menu Item Command Property.
        /// </summary>
        public ICommand MultiCopy_ClickCommandProperty { get; set; }

        /// <summary>
        /// An enumeration attribute property to determine if is highlighted.
        /// </summary>
        [IgnoreDataMember]
        internal ObservableCollection<bool> IsHighlighted { get; set; }

        /// <summary>Initializes a new instance of the <see cref="SWTListView" />.</summary>
        public SWTListView()
        {
            try
            {
                this.InitializeComponent();
                this.DeleteItem_ClickCommandProperty = new ActionCommand<SchaltZeit>(this.DeleteItem_ClickAction);
                this.CopyItem_ClickCommandProperty = new ActionCommand<SchaltZeit>(this.CopyItem_ClickAction);
                this.MultiDelete_ClickCommandProperty = new ActionCommand<SchaltZeit>(this.MultiDelete_ClickAction);
                this.MultiCopy_ClickCommandProperty = new ActionCommand<SchaltZeit>(this.MultiCopy_ClickAction);
            }
            catch (Exception ex)
            {
                // OnException
                CustomExceptionHandling(ex, 1);
            }
        }

        /// <summary>
        /// Builds the cell of one switching time entry of the list.
        /// </summary>
        /// <returns>The cell with its context actions and layout.</returns>
        private object LoadItemTemplate()
        {
            // Each call builds a new cell with its own context actions, so every row gets menu
            // items bound to that row's own entry rather than to a shared instance.
            ViewCell item = new ViewCell();
            item.StyleId = "Item";

            // Only the delete action is marked destructive; the other three stay normal actions.
            // The order of these four calls is the order the actions appear in the long-press
            // menu.
            item.ContextActions.Add(this.CreateContextAction(item, "DeleteText", "DeleteItem_ClickCommand", true));
            item.ContextActions.Add(this.CreateContextAction(item, "CopyText", "CopyItem_ClickCommand", false));
            item.ContextActions.Add(this.CreateContextAction(item, "MultiDelete", "MultiDelete_ClickCommand", false));
            item.ContextActions.Add(this.CreateContextAction(item, "MultiCopy", "MultiCopy_ClickCommand", false));

            StackLayout outerLayout = new StackLayout { Padding = new Thickness(3d) };

            StackLayout backgroundLayout = new StackLayout();
            // The background follows the entry's state through the colour converter. When
            // "colorconverter" is not found, the binding gets a null converter and passes the
            // bound value through unconverted.
            backgroundLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: this.FindConverter("colorconverter")));

            Frame frame = new Frame();
            frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Column 2 takes one share and column 3 two shares of the width left after the two
            // auto columns. The time block therefore gets twice the room of the switching
            // function, for example 100 and 200 units out of 300.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The transparent "|" labels in column 1 give that auto column a width, so a gap stays
            // between the channel and the function without a visible line.
            Label upperSeparator = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(upperSeparator, 0);
            Grid.SetColumn(upperSeparator, 1);
            grid.Children.Add(upperSeparator);

            Label lowerSeparator = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(lowerSeparator, 1);
            Grid.SetColumn(lowerSeparator, 1);
            grid.Children.Add(lowerSeparator);

            Label channelLabel = new Label();
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
            // The channel, the function and the time block each span both rows, so they are
            // centred vertically over the whole entry. Only the separators use a single row.
            Grid.SetRowSpan(channelLabel, 2);
            channelLabel.SetBinding(Label.TextProperty, "_kanal");
            channelLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            channelLabel.VerticalOptions = LayoutOptions.Center;
            channelLabel.FontAttributes = FontAttributes.Bold;
            channelLabel.Margin = new Thickness(5d, 0d, 0d, 0d);
            grid.Children.Add(channelLabel);

            Label functionLabel = new Label();
            functionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
            functionLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            functionLabel.FontAttributes = FontAttributes.Bold;
            functionLabel.VerticalOptions = LayoutOptions.Center;
            // The function text colour follows the entry's state through the same converter as the
            // background, so both change together when the state changes.
            functionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: this.FindConverter("colorconverter")));
            Grid.SetRow(functionLabel, 0);
            Grid.SetColumn(functionLabel, 2);
            Grid.SetRowSpan(functionLabel, 2);
            grid.Children.Add(functionLabel);

            Grid timeGrid = new Grid();
            Grid.SetRow(timeGrid, 0);
            Grid.SetColumn(timeGrid, 3);
            Grid.SetRowSpan(timeGrid, 2);
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            Label weekdaysLabel = new Label();
            weekdaysLabel.SetBinding(Label.TextProperty, "_wochentage");
            weekdaysLabel.VerticalOptions = LayoutOptions.Center;
            weekdaysLabel.FontAttributes = FontAttributes.Italic;
            Grid.SetRow(weekdaysLabel, 0);
            Grid.SetColumn(weekdaysLabel, 0);
            timeGrid.Children.Add(weekdaysLabel);

            Label timeLabel = new Label();
            timeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
            timeLabel.VerticalOptions = LayoutOptions.Center;
            timeLabel.FontAttributes = FontAttributes.Italic;
            Grid.SetRow(timeLabel, 1);
            Grid.SetColumn(timeLabel, 0);
            timeGrid.Children.Add(timeLabel);

            // The time block is added last, after its two labels have been placed in its own rows,
            // so it lands in column 3 of the outer grid as a single child.
            grid.Children.Add(timeGrid);
            frame.Content = grid;
            backgroundLayout.Children.Add(frame);
            outerLayout.Children.Add(backgroundLayout);
            item.View = outerLayout;
            return item;
        }

        /// <summary>
        /// Creates a context action of a list cell bound to the command of the list's binding context.
        /// </summary>
        /// <param name="item">The cell whose binding context is passed as command parameter.</param>
        /// <param name="textPath">The binding path of the action text.</param>
        /// <param name="commandPath">The binding path of the command.</param>
        /// <param name="isDestructive">Whether the action is shown as destructive.</param>
        /// <returns>The menu item.</returns>
        private MenuItem CreateContextAction(ViewCell item, string textPath, string commandPath, bool isDestructive)
        {
            MenuItem menuItem = new MenuItem();
            menuItem.SetBinding(MenuItem.TextProperty, textPath);
            // The item's own binding context is replaced by the list's binding context, so the
            // text and command paths below resolve on the object that owns the commands, not on
            // the list entry.
            menuItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: this.SchaltzeitenEinträge));
            // This binding resolves on the context set just above. It must come after that
            // binding; otherwise the path would be looked up on the entry.
            menuItem.SetBinding(MenuItem.CommandProperty, commandPath);
            // The command parameter is the cell's binding context, that is, the list entry the
            // user long-pressed. This is what the command receives when it runs.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            menuItem.IsDestructive = isDestructive;
            return menuItem;
        }

        /// <summary>
        /// Looks up a value converter in the resources of this view or of the application.
        /// </summary>
        /// <param name="key">The resource key.</param>
        /// <returns>The converter, or null when none is found.</returns>
        private IValueConverter FindConverter(string key)
        {
            object value;
            // The view's own resources are searched before the application's, so a converter
            // defined on this view takes precedence over one with the same key defined for the
            // whole app.
            if (this.Resources != null && this.Resources.TryGetValue(key, out value))
            {
                // A resource that exists under the key but is not a converter yields null here;
                // the application resources are then not searched.
                return value as IValueConverter;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as IValueConverter;
            }

            return null;
        }
    }
}

/***********************************************************************************************************
*                                                                                          End of file     *
***********************************************************************************************************/
