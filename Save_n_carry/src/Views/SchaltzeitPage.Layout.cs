/*
 * Builds a page's whole visual tree in code: a bound title, a scrolling column of item frames, a
 * cancel/save button view and a bottom bar. Visibility, text, times and tap commands all come from
 * bindings by property path, so the page shows and acts on whatever object becomes its
 * BindingContext, which nothing here sets. Small static factories build the labels, tap
 * recognizers, time pickers and frames, and each frame goes through CreateItemFrame so styling and
 * the visibility binding stay uniform.
 */
using Save_n_carry.Models;
using Save_n_carry.Models.Behaviors;
using Save_n_carry.ViewModels;
using Save_n_carry.Views.ContentViews;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views
{
    public partial class SchaltzeitPage : ContentPage, IDisposable
    {
        /// <summary>
        /// Assigned only in InitializeComponent, so they stay null until the constructor has run.
        /// </summary>
        private TimePicker SchaltzeitPicker;
        private TimePicker StartTimePicker;
        private TimePicker StopTimePicker;
        private Entry EntryImpuls;

        public SchaltzeitPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var titleLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.Center
            };
            titleLabel.SetBinding(Label.TextProperty, "LabelEditSWT");

            var kanalFrame = CreateSelectionFrame("KanalVisible", "Command_KanalClicked", "KanalLabel", "Kanal");
            var schalttypFrame = CreateSelectionFrame("SchalttypVisible", "Command_SchalttypClicked", "SchalttypLabel", "Schalttyp");
            var schaltfunktionFrame = CreateSelectionFrame("SchaltfunktionVisible", "Command_SchaltfunktionClicked", "SchaltfunktionLabel", "Schaltfunktion");
            var wochentageFrame = CreateSelectionFrame("WochentageVisible", "Command_WochentageClicked", "WochentageLabel", "Wochentage");

            SchaltzeitPicker = CreateTimePicker("TimePickerTime");
            var schaltzeitFrame = CreateTimeFrame("SchaltzeitVisible", "SchaltzeitClicked", "SchaltzeitLabel", SchaltzeitPicker);

            var astroRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateLeftLabel("AstroOffset"),
                    CreateRightLabel("SliderValue", "{0:00} min >")
                }
            };
            astroRow.GestureRecognizers.Add(CreateTap("Command_AstroLayoutClicked"));
            var astroFrame = CreateItemFrame("AstroVisible", new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { astroRow }
            });

            EntryImpuls = new Entry
            {
                HorizontalTextAlignment = TextAlignment.End,
                Placeholder = "00:01",
                Keyboard = Keyboard.Numeric,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(15, 0, 15, 0)
            };
            EntryImpuls.SetBinding(Entry.TextProperty, "ImpulsValue");
            EntryImpuls.SetDynamicResource(Entry.TextColorProperty, "OEMLabelTextColor");
            var impulsBehaviour = new ImpulsBehaviour();
            impulsBehaviour.SetBinding(ImpulsBehaviour.IsValidProperty, "Impuls_Valid");
            EntryImpuls.Behaviors.Add(impulsBehaviour);
            var impulsWidth = new OnPlatform<double>();
            impulsWidth.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = 65d });
            impulsWidth.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = 65d });
            EntryImpuls.WidthRequest = impulsWidth;

            var impulsRange = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(15, 0, 15, 0),
                Children =
                {
                    CreateRangeLabel("00:01 min"),
                    CreateRangeLabel(" - "),
                    CreateRangeLabel("59:59 min")
                }
            };
            var impulsText = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { CreateLeftLabel("ImpulsLabel"), impulsRange }
            };
            var impulsRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { impulsText, EntryImpuls }
            };
            var impulsFrame = CreateItemFrame("ImpulsVisible", new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { impulsRow }
            });

            var startDateRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { CreateLeftLabel("StartDatumLabel"), CreateRightLabel("StartDate", "{0} >") }
            };
            var stopDateRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { CreateLeftLabel("StopDatumLabel"), CreateRightLabel("StopDate", "{0} >") }
            };
            stopDateRow.SetBinding(VisualElement.IsVisibleProperty, "StopDatumVisible");
            var dateLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { startDateRow, stopDateRow }
            };
            dateLayout.GestureRecognizers.Add(CreateTap("Command_KalenderStartDateClicked"));
            var dateFrame = CreateItemFrame("StartDatumVisible", dateLayout);

            StartTimePicker = CreateTimePicker("TimePicker_StartTime");
            var startTimeFrame = CreateTimeFrame("StartTimeVisible", "StartTimeClicked", "StartTimeLabel", StartTimePicker);

            StopTimePicker = CreateTimePicker("TimePicker_StopTime");
            var stopTimeFrame = CreateTimeFrame("StopTimeVisible", "StopTimeClicked", "StopTimeLabel", StopTimePicker);

            var sonderfunktionFrame = CreateSelectionFrame("SonderfunktionVisible", "Command_SonderfunktionClicked", "SonderfunktionLabel", "Sonderfunktion");

            var weekdayRepeatLayout = new StackLayout
            {
                Margin = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { CreateRightLabel("WeekdayRepeatValue", "{0} >") }
                    }
                }
            };
            weekdayRepeatLayout.SetBinding(VisualElement.IsVisibleProperty, "IsWeekdayRepeatVisible");
            weekdayRepeatLayout.GestureRecognizers.Add(CreateTap("Command_WeekdayRepeatClicked"));

            var itemsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    kanalFrame,
                    schalttypFrame,
                    schaltfunktionFrame,
                    wochentageFrame,
                    schaltzeitFrame,
                    astroFrame,
                    impulsFrame,
                    dateFrame,
                    startTimeFrame,
                    stopTimeFrame,
                    sonderfunktionFrame,
                    weekdayRepeatLayout
                }
            };

            var mainLayout = new StackLayout
            {
                Children =
                {
                    titleLabel,
                    new ScrollView { Content = itemsLayout }
                }
            };

            var contentGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["BackgroundPrimaryColor"],
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(mainLayout, 0);
            contentGrid.Children.Add(mainLayout);

            var cancelSaveButtons = new CancelSaveButtonView
            {
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(5, 10, 5, 10)
            };
            Grid.SetRow(cancelSaveButtons, 1);
            contentGrid.Children.Add(cancelSaveButtons);

            var rootGrid = new Grid
            {
                Margin = new Thickness(12, 0, 12, 5),
                Padding = new Thickness(5)
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(contentGrid, 0);
            rootGrid.Children.Add(contentGrid);

            var bottomBar = new BottomBarView
            {
                Style = (Style)Application.Current.Resources["BottomBarPos"]
            };
            Grid.SetRow(bottomBar, 1);
            rootGrid.Children.Add(bottomBar);

            Content = rootGrid;
        }

        /// <summary>
        /// Reads the style through the resource indexer once, at build time, so the key must
        /// already exist; later theme changes do not restyle the frame.
        /// </summary>
        private static Frame CreateItemFrame(string visiblePath, View content)
        {
            var frame = new Frame
            {
                Style = (Style)Application.Current.Resources["OEMFrameItemStyle"],
                Content = content
            };
            frame.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return frame;
        }

        /// <summary>
        /// The tap sits on the whole inner layout, so tapping either label runs the command; a
        /// bound value of "2" shows as "2 &gt;".
        /// </summary>
        private static Frame CreateSelectionFrame(string visiblePath, string commandPath, string labelPath, string valuePath)
        {
            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { CreateLeftLabel(labelPath), CreateRightLabel(valuePath, "{0} >") }
                    }
                }
            };
            layout.GestureRecognizers.Add(CreateTap(commandPath));
            return CreateItemFrame(visiblePath, layout);
        }

        private static Frame CreateTimeFrame(string visiblePath, string commandPath, string labelPath, TimePicker picker)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { CreateLeftLabel(labelPath), picker }
            };
            row.GestureRecognizers.Add(CreateTap(commandPath));
            return CreateItemFrame(visiblePath, new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { row }
            });
        }

        private static TimePicker CreateTimePicker(string timePath)
        {
            var picker = new TimePicker
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 15, 0),
                BackgroundColor = (Color)Application.Current.Resources["UserThemBackgroundColor"]
            };
            // TimePicker.Time binds two-way by default, so a picked time is written back to the
            // source property.
            picker.SetBinding(TimePicker.TimeProperty, timePath);
            picker.SetDynamicResource(TimePicker.TextColorProperty, "OEMCustomBackgroundColor");
            return picker;
        }

        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        private static Label CreateLeftLabel(string textPath)
        {
            var label = new Label
            {
                Style = (Style)Application.Current.Resources["labelStyleLeft"]
            };
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        /// <summary>
        /// The format is applied to the bound value, e.g. "{0:00} min &gt;" with 5 shows "05 min
        /// &gt;".
        /// </summary>
        private static Label CreateRightLabel(string textPath, string stringFormat)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(textPath, stringFormat: stringFormat));
            // A dynamic resource, unlike the left label's fixed lookup, so a replaced
            // "labelStyleRight" restyles existing labels.
            label.SetDynamicResource(VisualElement.StyleProperty, "labelStyleRight");
            return label;
        }

        private static Label CreateRangeLabel(string text)
        {
            return new Label
            {
                Text = text,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
        }
    }
}
