/*
 * Builds the template for a list row that shows an item's channel, switch type, switch function,
 * switch time and weekdays, each as a label bound to a property of the item. Each row is a grid of
 * two rows and four columns inside a StackLayout whose background colour is bound to the item,
 * with a padded outer StackLayout around it. GetColorConverter supplies the converter for the two
 * colour bindings. The template builds a fresh grid and looks up the converter for every cell it
 * creates.
 */
using Save_n_carry.Models;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MultiCopyListView : ContentView
  {
    /// <summary>
    /// Looks in this view's own Resources first, so a local "colorconverter" overrides the
    /// application-wide one. If neither has the key, the application indexer throws. A value of
    /// another type fails at the cast.
    /// </summary>
    private IValueConverter GetColorConverter()
    {
      object converter;
      if (Resources != null && Resources.TryGetValue("colorconverter", out converter))
        return (IValueConverter)converter;
      return (IValueConverter)Application.Current.Resources["colorconverter"];
    }

    private DataTemplate CreateSwitchEntryTemplate()
    {
      // The lambda runs once for each cell the list creates, so every row gets its own controls.
      // The bindings resolve against the cell's BindingContext, which is the list item.
      return new DataTemplate(() =>
      {
        var grid = new Grid();
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        // After the two Auto columns are sized, column 2 gets one third of the remaining width and
        // column 3 gets two thirds, since their star weights are 1 and 2.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

        // The transparent "|" labels take up space but cannot be seen. They give column 1 one
        // character of width in both rows, which keeps a gap between columns 0 and 2.
        var separatorTop = new Label
        {
          Text = "|",
          TextColor = Color.Transparent,
          VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(separatorTop, 0);
        Grid.SetColumn(separatorTop, 1);
        grid.Children.Add(separatorTop);

        var separatorBottom = new Label
        {
          Text = "|",
          TextColor = Color.Transparent,
          VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(separatorBottom, 1);
        Grid.SetColumn(separatorBottom, 1);
        grid.Children.Add(separatorBottom);

        // The empty label spans both rows of column 0 and has a 5-unit left margin. It shares that
        // cell with the channel labels below.
        var spacerLabel = new Label
        {
          Text = "",
          VerticalOptions = LayoutOptions.Center,
          FontAttributes = FontAttributes.Bold,
          Margin = new Thickness(5, 0, 0, 0)
        };
        Grid.SetRow(spacerLabel, 0);
        Grid.SetColumn(spacerLabel, 0);
        Grid.SetRowSpan(spacerLabel, 2);
        grid.Children.Add(spacerLabel);

        var channelLabel = new Label
        {
          HorizontalOptions = LayoutOptions.CenterAndExpand,
          VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(channelLabel, 0);
        Grid.SetColumn(channelLabel, 0);
        channelLabel.SetBinding(Label.TextProperty, new Binding("_LabelKanal"));
        grid.Children.Add(channelLabel);

        var channel = new Label
        {
          HorizontalOptions = LayoutOptions.CenterAndExpand,
          VerticalOptions = LayoutOptions.Center,
          FontAttributes = FontAttributes.Bold
        };
        Grid.SetRow(channel, 0);
        Grid.SetColumn(channel, 0);
        // This label spans both rows of column 0, so it lies over channelLabel and switchType.
        // Children added later are drawn on top of earlier ones.
        Grid.SetRowSpan(channel, 2);
        channel.SetBinding(Label.TextProperty, new Binding("_kanal"));
        grid.Children.Add(channel);

        var switchType = new Label
        {
          VerticalOptions = LayoutOptions.Center,
          HorizontalOptions = LayoutOptions.EndAndExpand
        };
        switchType.SetBinding(Label.TextProperty, new Binding("_Schalttyp"));
        Grid.SetRow(switchType, 1);
        Grid.SetColumn(switchType, 0);
        grid.Children.Add(switchType);

        var switchFunction = new Label
        {
          FontAttributes = FontAttributes.Bold,
          VerticalOptions = LayoutOptions.Center,
          HorizontalOptions = LayoutOptions.CenterAndExpand
        };
        switchFunction.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
        // Text colour and row background both pass through the same converter lookup. It runs
        // again for every cell.
        switchFunction.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: GetColorConverter()));
        Grid.SetRow(switchFunction, 0);
        Grid.SetRowSpan(switchFunction, 2);
        Grid.SetColumn(switchFunction, 2);
        grid.Children.Add(switchFunction);

        var switchTime = new Label
        {
          FontAttributes = FontAttributes.Italic,
          VerticalOptions = LayoutOptions.Center
        };
        switchTime.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
        Grid.SetRow(switchTime, 0);
        Grid.SetColumn(switchTime, 3);
        Grid.SetRowSpan(switchTime, 2);
        grid.Children.Add(switchTime);

        var weekdays = new Label
        {
          FontAttributes = FontAttributes.Italic
        };
        weekdays.SetBinding(Label.TextProperty, new Binding("_wochentage"));
        Grid.SetRow(weekdays, 1);
        // Weekdays sit in row 1 of column 2, inside the area that switchFunction spans.
        Grid.SetColumn(weekdays, 2);
        grid.Children.Add(weekdays);

        var background = new StackLayout();
        background.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: GetColorConverter()));
        background.Children.Add(grid);

        var container = new StackLayout
        {
          Padding = new Thickness(3)
        };
        container.Children.Add(background);

        // The StyleId "Item" marks the cell's element.
        return new ViewCell
        {
          StyleId = "Item",
          View = container
        };
      });
    }
  }
}
