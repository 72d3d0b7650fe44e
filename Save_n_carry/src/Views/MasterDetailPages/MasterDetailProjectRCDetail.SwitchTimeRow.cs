/*
 * Builds, in code, the cell for one row of a list of switch times: a weekday label, then two entry
 * areas, each with a bound icon and a bound value with a small suffix, split by vertical separator
 * lines. Every text, image and background comes from a binding, so each cell takes its content
 * from the item it is bound to. Taps on the first entry's icon or value call root.SWT_Up_Clicked,
 * and taps on the second entry's call root.SWT_Down_Clicked. Each tap passes the row's binding
 * context, so the handler can tell which item was tapped. Styles, colours and the converter are
 * fetched through FindResource, which searches root's resources before the application's.
 */
namespace Save_n_carry.Views.MasterDetailPages
{
    using System;
    using System.ComponentModel;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class MasterDetailProjectRCDetail : global::Xamarin.Forms.ContentPage, global::System.ComponentModel.INotifyPropertyChanged
    {
        private sealed partial class SwitchTimeRowTemplate
        {
            /// <summary>
            /// Returns a new ViewCell on each call, so every row gets its own tree of controls. The
            /// nesting is cell, padded StackLayout, row StackLayout that carries the bound
            /// background, white rounded Frame, then a seven-column Grid.
            /// </summary>
            internal object LoadDataTemplate()
            {
                ViewCell item = new ViewCell();
                // The cell gets its own name scope, and the cell is registered in it as "Item", so
                // the name can be resolved within this cell without clashing with other cells.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(item, nameScope);
                ((INameScope)nameScope).RegisterName("Item", item);
                // The StyleId is set to "Item" only when none was set, so a StyleId that is
                // already present is left alone.
                if (item.StyleId == null)
                {
                    item.StyleId = "Item";
                }

                StackLayout outerLayout = new StackLayout();
                outerLayout.Padding = new Thickness(3D);

                StackLayout rowLayout = new StackLayout();
                // The row background binds to SWTBackgrounColor through the "colorconverter"
                // resource. The 3-unit padding of the outer layout keeps a strip of the page
                // visible between rows, and the Frame's 1-unit padding lets this bound colour show
                // as a thin edge inside the white frame.
                rowLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("SWTBackgrounColor", converter: (IValueConverter)FindResource("colorconverter")));

                Frame frame = new Frame();
                frame.Margin = new Thickness(0D);
                frame.CornerRadius = 5F;
                frame.Padding = new Thickness(1D);
                // The cast unboxes to the Color struct, so "PrimaryColor" must resolve in root or
                // application resources. If FindResource returns null, this unboxing throws.
                frame.BorderColor = (Color)FindResource("PrimaryColor");
                frame.BackgroundColor = Color.White;
                frame.HorizontalOptions = LayoutOptions.Fill;
                frame.HasShadow = false;

                Grid grid = new Grid();
                grid.HorizontalOptions = LayoutOptions.Fill;
                grid.VerticalOptions = LayoutOptions.CenterAndExpand;
                // The single star row fills the grid height. The seven columns hold: weekday,
                // separator, first icon, first value, separator, second icon, second value.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1D, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1D, GridUnitType.Star) });
                // The two 1-unit columns hold only the separator lines. The five star columns
                // split the rest in the ratio 1:1:2:1:2, so the weekday and each icon get 1/7 of
                // that width and each value gets 2/7.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1D) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1D, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2D, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1D) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1D, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2D, GridUnitType.Star) });

                Label weekdayLabel = new Label();
                Grid.SetRow(weekdayLabel, 0);
                Grid.SetColumn(weekdayLabel, 0);
                weekdayLabel.SetBinding(Label.TextProperty, "WochentagBinding");
                weekdayLabel.TextColor = Color.Black;
                weekdayLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                weekdayLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                weekdayLabel.FontSize = 20D;
                weekdayLabel.FontAttributes = FontAttributes.Bold;
                // Tail truncation keeps a long weekday name from wrapping or widening the row. It
                // is cut short at the end instead.
                weekdayLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(weekdayLabel);

                BoxView firstSeparator = new BoxView();
                Grid.SetRow(firstSeparator, 0);
                Grid.SetColumn(firstSeparator, 1);
                // The separator's size and colour come only from the
                // "BoxViewSeperatorLineVertical" style. If that key is not found, the style is
                // null and the BoxView keeps its defaults.
                firstSeparator.Style = (Style)FindResource("BoxViewSeperatorLineVertical");
                grid.Children.Add(firstSeparator);

                StackLayout firstIconLayout = new StackLayout();
                Grid.SetRow(firstIconLayout, 0);
                Grid.SetColumn(firstIconLayout, 2);
                // FillAndExpand makes this layout cover its whole grid cell, so a tap anywhere in
                // the cell reaches the recognizer, not just a tap on the image.
                firstIconLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                firstIconLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                TapGestureRecognizer firstIconTap = new TapGestureRecognizer();
                firstIconTap.Tapped += new EventHandler(root.SWT_Up_Clicked);
                // Binding "." sets the parameter to the cell's whole binding context, which is the
                // row item. Xamarin.Forms passes this parameter to the Tapped handler through
                // TappedEventArgs.Parameter.
                firstIconTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                firstIconLayout.GestureRecognizers.Add(firstIconTap);
                Image firstImage = new Image();
                // The negative right margin moves the icon 5 units toward the value column. Scale
                // 0.6 shrinks only the drawn image, not the space it takes in layout, so the icon
                // sits smaller inside its cell.
                firstImage.Margin = new Thickness(0D, 0D, -5D, 0D);
                firstImage.HorizontalOptions = LayoutOptions.End;
                firstImage.VerticalOptions = LayoutOptions.CenterAndExpand;
                firstImage.Aspect = Aspect.AspectFit;
                firstImage.SetBinding(Image.SourceProperty, "FunctionGrafic_FirstEntry");
                firstImage.Scale = 0.6D;
                firstImage.IsVisible = true;
                firstIconLayout.Children.Add(firstImage);
                grid.Children.Add(firstIconLayout);

                StackLayout firstValueLayout = new StackLayout();
                Grid.SetRow(firstValueLayout, 0);
                Grid.SetColumn(firstValueLayout, 3);
                firstValueLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                firstValueLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                TapGestureRecognizer firstValueTap = new TapGestureRecognizer();
                // This uses the same handler as the icon, so the icon cell and the value cell
                // together form one tap target for the first entry.
                firstValueTap.Tapped += new EventHandler(root.SWT_Up_Clicked);
                firstValueTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                firstValueLayout.GestureRecognizers.Add(firstValueTap);
                Grid firstValueGrid = new Grid();
                firstValueGrid.VerticalOptions = LayoutOptions.CenterAndExpand;
                firstValueGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
                // Two Auto columns size the value and its suffix to their text, and StartAndExpand
                // keeps the pair together at the left of the cell instead of spreading it across
                // the column.
                firstValueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                firstValueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                Label firstValueLabel = new Label();
                Grid.SetColumn(firstValueLabel, 0);
                firstValueLabel.FontSize = 20D;
                firstValueLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                firstValueLabel.HorizontalOptions = LayoutOptions.Center;
                firstValueLabel.SetBinding(Label.TextProperty, "SWT_FirstEntry");
                firstValueGrid.Children.Add(firstValueLabel);
                Label firstUnitLabel = new Label();
                Grid.SetColumn(firstUnitLabel, 1);
                firstUnitLabel.FontSize = 10D;
                // The suffix uses half the value's font size and is aligned to the bottom, so it
                // sits low beside the larger value text.
                firstUnitLabel.VerticalOptions = LayoutOptions.End;
                firstUnitLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                firstUnitLabel.HorizontalTextAlignment = TextAlignment.Start;
                firstUnitLabel.SetBinding(Label.TextProperty, "SWT_FirstEntryPreFix");
                firstValueGrid.Children.Add(firstUnitLabel);
                firstValueLayout.Children.Add(firstValueGrid);
                grid.Children.Add(firstValueLayout);

                BoxView secondSeparator = new BoxView();
                Grid.SetRow(secondSeparator, 0);
                Grid.SetColumn(secondSeparator, 4);
                secondSeparator.Style = (Style)FindResource("BoxViewSeperatorLineVertical");
                grid.Children.Add(secondSeparator);

                StackLayout secondIconLayout = new StackLayout();
                Grid.SetRow(secondIconLayout, 0);
                Grid.SetColumn(secondIconLayout, 5);
                secondIconLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                secondIconLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                TapGestureRecognizer secondIconTap = new TapGestureRecognizer();
                // The second entry mirrors the first but calls SWT_Down_Clicked. The handler
                // therefore tells the entries apart by which method is called, and tells rows
                // apart by the parameter.
                secondIconTap.Tapped += new EventHandler(root.SWT_Down_Clicked);
                secondIconTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                secondIconLayout.GestureRecognizers.Add(secondIconTap);
                Image secondImage = new Image();
                secondImage.Margin = new Thickness(0D, 0D, -5D, 0D);
                secondImage.HorizontalOptions = LayoutOptions.End;
                secondImage.VerticalOptions = LayoutOptions.CenterAndExpand;
                secondImage.Aspect = Aspect.AspectFit;
                secondImage.SetBinding(Image.SourceProperty, "FunctionGrafic_SecondEntry");
                secondImage.Scale = 0.6D;
                secondImage.IsVisible = true;
                secondIconLayout.Children.Add(secondImage);
                grid.Children.Add(secondIconLayout);

                StackLayout secondValueLayout = new StackLayout();
                Grid.SetRow(secondValueLayout, 0);
                Grid.SetColumn(secondValueLayout, 6);
                secondValueLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                secondValueLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                TapGestureRecognizer secondValueTap = new TapGestureRecognizer();
                secondValueTap.Tapped += new EventHandler(root.SWT_Down_Clicked);
                secondValueTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                secondValueLayout.GestureRecognizers.Add(secondValueTap);
                Grid secondValueGrid = new Grid();
                secondValueGrid.VerticalOptions = LayoutOptions.CenterAndExpand;
                secondValueGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
                secondValueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                secondValueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                Label secondValueLabel = new Label();
                Grid.SetColumn(secondValueLabel, 0);
                // Unlike the first value label, this one uses Center rather than CenterAndExpand
                // vertically. Its text is also aligned to the start.
                secondValueLabel.VerticalOptions = LayoutOptions.Center;
                secondValueLabel.HorizontalOptions = LayoutOptions.Center;
                secondValueLabel.FontSize = 20D;
                secondValueLabel.SetBinding(Label.TextProperty, "SWT_SecondEntry");
                secondValueLabel.HorizontalTextAlignment = TextAlignment.Start;
                secondValueGrid.Children.Add(secondValueLabel);
                Label secondUnitLabel = new Label();
                Grid.SetColumn(secondUnitLabel, 1);
                secondUnitLabel.FontSize = 10D;
                secondUnitLabel.VerticalOptions = LayoutOptions.End;
                secondUnitLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                secondUnitLabel.HorizontalTextAlignment = TextAlignment.Start;
                secondUnitLabel.SetBinding(Label.TextProperty, "SWT_SecondEntryPreFix");
                secondValueGrid.Children.Add(secondUnitLabel);
                secondValueLayout.Children.Add(secondValueGrid);
                grid.Children.Add(secondValueLayout);

                // The tree is joined from the inside out, grid into frame into row layout into
                // outer layout. Only the outermost layout becomes the cell's View.
                frame.Content = grid;
                rowLayout.Children.Add(frame);
                outerLayout.Children.Add(rowLayout);
                item.View = outerLayout;
                return item;
            }

            /// <summary>
            /// Looks up a key first in root.Resources, then in Application.Current.Resources, and
            /// returns the first value found. A key defined in both places resolves to root's
            /// value. If neither has the key, or neither dictionary exists, it returns null, and
            /// callers that cast the result must cope with that.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                return null;
            }
        }
    }
}
