/*
 * Handles taps on a list of Schalttag rows kept in a local SQLite file, and can build a matching
 * list cell in code. A tap reloads the tapped row from the database, strips and rebuilds the
 * weekday letters on its Channelname, flips Copy plus either DayChannel or Weektable, saves the
 * row and refills SchaltzeitenEinträge from the whole table. FindColorConverter supplies the
 * converter that CreateEintragCell attaches to its colour bindings. The cell binds to each row's
 * properties through string paths, so a renamed property just shows nothing.
 */
using System;
using Save_n_carry.Models;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
        public MultiCopyListView()
        {                        
            // Loads the XAML, which creates SchaltzeitenEinträge; the tap handler writes to it, so
            // this must run before any tap.
            this.InitializeComponent();
        }
        async void Einträge_Clicked(System.Object sender, System.EventArgs e)
        {
            // Assumes the handler is wired to an item-tap event: any other EventArgs makes the
            // cast null and the Item access throws.
            var id = (e as ItemTappedEventArgs).Item as Schalttag;
            if (id != null)
            {
                // The platform service resolves the file path, and each tap opens its own
                // connection to that file.
                var sqlpath = DependencyService.Get<ISQLitePath>().GetLocalFilePath("channeldata.db3");
                var connection = new SQLiteAsyncConnection(sqlpath);
                // The row is read fresh from the database rather than taken from the tapped item,
                // so the edits below start from the stored values.
                var weekdaylocal = await connection.Table<Schalttag>().Where(x => x.Id == id.Id).FirstOrDefaultAsync();
                var index = await connection.Table<Schalttag>().CountAsync(x => x.Id == id.Id);

                // Both lookups must find the row; otherwise the tap changes nothing.
                if (weekdaylocal is Schalttag && (index != 0))
                {
                    // A null label skips trimming; the += steps below treat null as empty, so a
                    // row with only Monday set becomes " M ".
                    if (weekdaylocal.Channelname != null)
                    {
                        // A label of exactly 10 characters is cut back to its first 8 before
                        // letters are appended, e.g. "Kanal 12 M " trimmed becomes "Kanal 12".
                        // Letters appended by an earlier tap are removed first, so labels do not
                        // grow on every tap.
                        while (weekdaylocal.Channelname.EndsWith(" M ") || weekdaylocal.Channelname.EndsWith(" D ") || weekdaylocal.Channelname.EndsWith(" F ") || weekdaylocal.Channelname.EndsWith(" S "))
                        {
                            // Strips one three-character suffix per pass, e.g. "Kanal 1 M  D "
                            // loses " D ", then " M ", ending as "Kanal 1".
                            weekdaylocal.Channelname = weekdaylocal.Channelname.Remove(weekdaylocal.Channelname.Length - 3);
                        }
                        if (weekdaylocal.Channelname.Length == 10)
                        {
                            weekdaylocal.Channelname = weekdaylocal.Channelname.Remove(8);
                        }
                    }

                    // One three-character piece is appended per set flag, always in
                    // Monday-to-Sunday order, so all seven set adds 21 characters; each piece is
                    // one the trimming loop above strips again.
                    if(weekdaylocal.Monday)
                    {
                        weekdaylocal.Channelname += " M ";
                    }
                    if (weekdaylocal.Tuesday)
                    {
                        weekdaylocal.Channelname += " D ";
                    }
                    if (weekdaylocal.Wednesday)
                    {
                        weekdaylocal.Channelname += " M ";
                    }
                    if (weekdaylocal.Thursday)
                    {
                        weekdaylocal.Channelname += " D ";
                    }
                    if (weekdaylocal.Friday)
                    {
                        weekdaylocal.Channelname += " F ";
                    }
                    if (weekdaylocal.Saturday)
                    {
                        weekdaylocal.Channelname += " S ";
                    }
                    if (weekdaylocal.Sunday)
                    {
                        weekdaylocal.Channelname += " S ";
                    }


                    // Copy flips on every tap, so a second tap restores it, while the label is
                    // rebuilt rather than restored.
                    weekdaylocal!.Copy = !weekdaylocal.Copy;

                    // The Settings flag decides which second flag flips together with Copy.
                    if(Settings.DayChannelControler)
                    {
                        weekdaylocal!.DayChannel = !weekdaylocal.DayChannel;
                    }
                    else
                    {
                        weekdaylocal!.Weektable = !weekdaylocal.Weektable;
                    }                   

                    // Writes every column of the changed row back, including the rebuilt label.
                    await connection.UpdateAsync(weekdaylocal);
                    // Reloads the entire table so the list shows the saved label and flags.
                    SchaltzeitenEinträge.ItemsSource = await connection.Table<Schalttag>().ToListAsync();
                    // Clears the selection left by the tap.
                    SchaltzeitenEinträge.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Looks in this view's resources first, then the application's; returns null when the key
        /// is missing or the value is not an IValueConverter, and bindings then pass values through
        /// unconverted.
        /// </summary>
        private IValueConverter FindColorConverter()
        {
            if (Resources != null && Resources.TryGetValue("colorconverter", out var converter))
            {
                return converter as IValueConverter;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("colorconverter", out converter))
            {
                return converter as IValueConverter;
            }
            return null;
        }

        /// <summary>
        /// Builds two rows by four columns: channel name spanning both rows, a spacer, the switch
        /// function, then a nested grid with weekdays above switch time.
        /// </summary>
        private ViewCell CreateEintragCell()
        {
            var colorConverter = FindColorConverter();

            var cell = new ViewCell { StyleId = "Item" };
            var outerLayout = new StackLayout { Padding = new Thickness(3) };
            var entryLayout = new StackLayout();
            // Each binding resolves against the cell's BindingContext, the row shown in it.
            entryLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // The last column gets twice the share of leftover width given to column 2.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // A transparent "|" is invisible but still takes width, keeping a gap between channel
            // name and function.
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

            var kanalLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(kanalLabel, 0);
            Grid.SetColumn(kanalLabel, 0);
            // Spanning both rows centres the channel name vertically across the two time lines.
            Grid.SetRowSpan(kanalLabel, 2);
            kanalLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
            grid.Children.Add(kanalLabel);

            var schaltfunktionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            schaltfunktionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
            // The same converter serves text and background colours; a null converter leaves these
            // bindings using raw values.
            schaltfunktionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(schaltfunktionLabel, 0);
            Grid.SetColumn(schaltfunktionLabel, 2);
            Grid.SetRowSpan(schaltfunktionLabel, 2);
            grid.Children.Add(schaltfunktionLabel);

            // The nested grid's own rows stack weekdays over switch time inside the outer grid's
            // last column.
            var zeitGrid = new Grid();
            Grid.SetRow(zeitGrid, 0);
            Grid.SetColumn(zeitGrid, 3);
            Grid.SetRowSpan(zeitGrid, 2);
            zeitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            zeitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            zeitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var wochentageLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            wochentageLabel.SetBinding(Label.TextProperty, new Binding("_wochentage"));
            Grid.SetRow(wochentageLabel, 0);
            Grid.SetColumn(wochentageLabel, 0);
            zeitGrid.Children.Add(wochentageLabel);

            var schaltzeitLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            schaltzeitLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
            Grid.SetRow(schaltzeitLabel, 1);
            Grid.SetColumn(schaltzeitLabel, 0);
            zeitGrid.Children.Add(schaltzeitLabel);

            // Its row, column and span were set earlier, so adding it now places it in the last
            // column.
            grid.Children.Add(zeitGrid);
            entryLayout.Children.Add(grid);
            outerLayout.Children.Add(entryLayout);
            cell.View = outerLayout;
            return cell;
        }
    }
}
