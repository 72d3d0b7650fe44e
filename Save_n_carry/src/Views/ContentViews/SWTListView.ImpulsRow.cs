/*
 * Builds the visual tree for one list row in code: a ViewCell with three context-menu actions, and
 * a framed grid of labels bound to the row item's fields. LoadDataTemplate creates and wires every
 * element. It looks up a named element through FindReference and a value converter through
 * FindResource; both helpers walk the parentValues sequence in order. Each menu item takes its
 * BindingContext from the element named "SchaltzeitenEinträge", so its text and command resolve
 * there, while its CommandParameter carries the row's own item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	public partial class SWTListView : ContentView
	{
		private sealed partial class ImpulsRowTemplate
		{
			/// <summary>
			/// Returns a fresh ViewCell on every call, so no views are shared between rows.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var viewCell = new ViewCell ();
				var nameScope = new NameScope ();
				// The cell gets its own name scope and is registered as "Item"; StyleId is filled
				// only when nothing has set it already.
				NameScope.SetNameScope (viewCell, nameScope);
				((INameScope)nameScope).RegisterName ("Item", viewCell);
				if (viewCell.StyleId == null)
					viewCell.StyleId = "Item";

				MenuItem itemDelete = new MenuItem ();
				itemDelete.SetBinding (MenuItem.TextProperty, new Binding ("DeleteText"));
				// Binding the menu item's BindingContext to the named element's BindingContext
				// means that "DeleteText" and "DeleteItem_ClickCommand" are resolved on that
				// element's context, not on the row item.
				itemDelete.SetBinding (MenuItem.BindingContextProperty, new Binding ("BindingContext", source: FindReference ("SchaltzeitenEinträge")));
				itemDelete.SetBinding (MenuItem.CommandProperty, new Binding ("DeleteItem_ClickCommand"));
				// The parameter is the cell's BindingContext, which is the row item, so the shared
				// command receives the row it was invoked on.
				itemDelete.SetBinding (MenuItem.CommandParameterProperty, new Binding ("BindingContext", source: viewCell));
				itemDelete.IsDestructive = true;
				viewCell.ContextActions.Add (itemDelete);

				// Same wiring as the delete action, with its own text and command paths, and not
				// marked destructive.
				MenuItem itemCopy = new MenuItem ();
				itemCopy.SetBinding (MenuItem.TextProperty, new Binding ("CopyText"));
				itemCopy.SetBinding (MenuItem.BindingContextProperty, new Binding ("BindingContext", source: FindReference ("SchaltzeitenEinträge")));
				itemCopy.SetBinding (MenuItem.CommandProperty, new Binding ("CopyItem_ClickCommand"));
				itemCopy.SetBinding (MenuItem.CommandParameterProperty, new Binding ("BindingContext", source: viewCell));
				itemCopy.IsDestructive = false;
				viewCell.ContextActions.Add (itemCopy);

				// Third action, again with the same binding pattern.
				MenuItem itemMultiDelete = new MenuItem ();
				itemMultiDelete.SetBinding (MenuItem.TextProperty, new Binding ("MultiDelete"));
				itemMultiDelete.SetBinding (MenuItem.BindingContextProperty, new Binding ("BindingContext", source: FindReference ("SchaltzeitenEinträge")));
				itemMultiDelete.SetBinding (MenuItem.CommandProperty, new Binding ("MultiDelete_ClickCommand"));
				itemMultiDelete.SetBinding (MenuItem.CommandParameterProperty, new Binding ("BindingContext", source: viewCell));
				itemMultiDelete.IsDestructive = false;
				viewCell.ContextActions.Add (itemMultiDelete);


				var innerframe = new Frame ();
				innerframe.SetDynamicResource (VisualElement.StyleProperty, "OEMFrameItemStyle");

				var contentGrid = new Grid ();

				// Two auto-height rows and four columns. Columns 0 and 1 size to their content,
				// and columns 2 and 3 split the remaining width 1:2. For example, 300 units left
				// over gives 100 and 200.
				contentGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) });
				contentGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) });
				contentGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Auto) });
				contentGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Auto) });
				contentGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				contentGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });

				// The transparent "|" labels are invisible but still take layout space, so column
				// 1 and both rows get a non-zero auto size.
				var kanalzeilenumbruch0 = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
				contentGrid.Children.Add (kanalzeilenumbruch0, 1, 0);

				var kanalzeilenumbruch1 = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
				contentGrid.Children.Add (kanalzeilenumbruch1, 1, 1);

				var kanalLabel = new Label {
					FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label)),
					VerticalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Bold,
					Margin = new Thickness (5, 0, 0, 0)
				};
				kanalLabel.SetBinding (Label.TextProperty, "_kanal");
				// Arguments are left, right, top and bottom with exclusive ends: column 0, rows 0
				// to 1, so the channel label spans both rows.
				contentGrid.Children.Add (kanalLabel, 0, 1, 0, 2);


				var schalttypLabel = new Label {
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					FontAttributes = FontAttributes.Bold,
					VerticalOptions = LayoutOptions.Center
				};
				schalttypLabel.SetBinding (Label.TextProperty, "_Schalttyp");
				// The converter comes from FindResource. A resource under "colorconverter" that is
				// not an IValueConverter makes this cast throw InvalidCastException.
				schalttypLabel.SetBinding (Label.TextColorProperty, new Binding ("_SWTColor", converter: (IValueConverter)FindResource ("colorconverter")));
				contentGrid.Children.Add (schalttypLabel, 2, 0);


				var schaltfunktionLabel = new Label {
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					FontAttributes = FontAttributes.Bold,
					VerticalOptions = LayoutOptions.Center
				};
				schaltfunktionLabel.SetBinding (Label.TextProperty, "_Schaltfunktion");
				schaltfunktionLabel.SetBinding (Label.TextColorProperty, new Binding ("_SWTColor", converter: (IValueConverter)FindResource ("colorconverter")));
				contentGrid.Children.Add (schaltfunktionLabel, 2, 1);

				var contentGrid2 = new Grid ();

				contentGrid2.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) });
				contentGrid2.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) });
				contentGrid2.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });

				var stringFormat_wochentageLabel = new Label (){ VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
				// The "{0}" format passes the bound value through string formatting unchanged.
				stringFormat_wochentageLabel.SetBinding (Label.TextProperty, new Binding ("_wochentage", stringFormat: "{0}"));

				contentGrid2.Children.Add(stringFormat_wochentageLabel,0,0);

				// The switch time and the pulse value sit side by side in row 1 of the inner grid.
				StackLayout schaltzeitundimpulsLayout = new StackLayout {
					Orientation = StackOrientation.Horizontal
				};

				var schaltzeitLabel = new Label {
					FontAttributes = FontAttributes.Italic,
					VerticalOptions = LayoutOptions.Center
				};
				schaltzeitLabel.SetBinding (Label.TextProperty, "_schaltzeit");


				var impulsLabel = new Label {
					FontAttributes = FontAttributes.Italic,
					VerticalOptions = LayoutOptions.Center
				};
				impulsLabel.SetBinding (Label.TextProperty, "_Impuls");

				schaltzeitundimpulsLayout.Children.Add (schaltzeitLabel);
				schaltzeitundimpulsLayout.Children.Add (impulsLabel);
				contentGrid2.Children.Add (schaltzeitundimpulsLayout,0,1);


				// The inner grid takes column 3 and spans both rows of the outer grid.
				contentGrid.Children.Add (contentGrid2,3,4,0,2);

				innerframe.Content = contentGrid;

				var defaultStackLayout = new StackLayout ();
				// The background color is bound on the stack that wraps the frame, so it shows
				// around the frame.
				defaultStackLayout.SetBinding (StackLayout.BackgroundColorProperty, new Binding ("_SWTBackgrounColor", converter: (IValueConverter)FindResource ("colorconverter")));
				defaultStackLayout.Children.Add (innerframe);

				var outerStackLayout = new StackLayout ();
				// A 3-unit padding separates adjacent rows.
				outerStackLayout.Padding = new Thickness (3);
				outerStackLayout.Children.Add (defaultStackLayout);
				viewCell.View = outerStackLayout;
				return viewCell;
			}

			private object FindReference (string name)
			{
				// Entries that are not BindableObjects, or that have no name scope, are skipped.
				// The first match wins, and null is returned when no scope knows the name.
				foreach (var value in parentValues) {
					var bindable = value as BindableObject;
					if (bindable == null)
						continue;
					var scope = NameScope.GetNameScope (bindable);
					var found = scope?.FindByName (name);
					if (found != null)
						return found;
				}
				return null;
			}

			private object FindResource (string key)
			{
				foreach (var value in parentValues) {
					var element = value as VisualElement;
					object resource;
					// The first VisualElement whose resources contain the key wins. Otherwise the
					// application's resources are tried, and null is returned if neither has the
					// key.
					if (element != null && element.Resources != null && element.Resources.TryGetValue (key, out resource))
						return resource;
				}
				object appResource;
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out appResource))
					return appResource;
				return null;
			}
		}
	}
}
