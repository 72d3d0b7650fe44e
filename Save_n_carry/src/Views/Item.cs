/*
 * Holds the bindable state for one list entry: text, colors, an optional description and a
 * checkbox. Every setter raises PropertyChanged so that bound views refresh. The two text
 * constructors also build labels that bind to these properties by name. Assigning
 * IsCheckBoxEnabeld also sets IsCheckBoxVisible, so the checkbox column width follows the enabled
 * flag.
 */
using Save_n_carry.Models.DisplayActionModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Views
{
	public class Item : INotifyPropertyChanged
	{
		private string _ItemText;
		private Label DescriptionLabel;
		private string _ItemDescription;
		private Color _ItemDescriptionTextColor;
		private bool _ItemDescriptionIsVisible;

		public string ItemText
		{
			set
			{
				_ItemText = value;
				OnPropertyChanged();
			}
			get
			{
				return _ItemText;
			}
		}

		public Label myTextLabel
		{
			get;set;
		}

		public Color _ItemBackgroundColor = Color.Transparent;
		public Color ItemBackgroundColor
		{
			set
			{
				_ItemBackgroundColor = value;
				OnPropertyChanged();
			}
			get
			{
				return _ItemBackgroundColor;
			}
		}

		public Color _ItemTextColor = Color.Black;
		public Color ItemTextColor
		{
			set
			{
				_ItemTextColor = value;
				OnPropertyChanged();
			}
			get
			{
				return _ItemTextColor;
			}
		}

		public string ItemDescription
		{
			set
			{
				_ItemDescription = value;
				OnPropertyChanged();
			}
			get
			{
				return _ItemDescription;
			}
		}

		public Color ItemDescriptionTextColor
		{
			set
			{
				_ItemDescriptionTextColor = value;
				OnPropertyChanged();
			}
			get
			{
				return _ItemDescriptionTextColor;
			}
		}

		public bool ItemDescriptionIsVisible
		{
			set
			{
				_ItemDescriptionIsVisible = value;
				OnPropertyChanged();
			}
			get
			{
				return _ItemDescriptionIsVisible;
			}
		}

		/// <summary>
		/// The field starts true, but the initializer skips the setter, so IsCheckBoxVisible stays
		/// at width 0 until IsCheckBoxEnabeld is assigned.
		/// </summary>
		private bool _IsCheckBoxEnabeld = true;
		public bool IsCheckBoxEnabeld
		{
			set
			{
				_IsCheckBoxEnabeld = value;
				// True gives the column a 1* star width. False collapses it to 0 absolute units.
				// The IsCheckBoxVisible setter raises its own notification before this setter
				// raises one for IsCheckBoxEnabeld.
				if (value)
				{
					IsCheckBoxVisible = new GridLength(1, GridUnitType.Star);
				}
				else
				{
					IsCheckBoxVisible = new GridLength(0, GridUnitType.Absolute);
				}
				OnPropertyChanged();
			}
			get
			{
				return _IsCheckBoxEnabeld;
			}
		}

		private bool _IsCheckBoxChecked;
		public bool IsCheckBoxChecked
		{
			set
			{
				_IsCheckBoxChecked = value;
				OnPropertyChanged();
			}
			get
			{
				return _IsCheckBoxChecked;
			}
		}

		private GridLength _IsCheckBoxVisible = new GridLength(0, GridUnitType.Absolute);
		public GridLength IsCheckBoxVisible
		{
			set
			{
				_IsCheckBoxVisible = value;
				OnPropertyChanged();
			}
			get
			{
				return _IsCheckBoxVisible;
			}
		}

		/// <summary>
		/// This class only stores the value and never reads it.
		/// </summary>
		public object ObjectOfItem { get; set; }

		public Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum en_PopUpResult { get; set; }

		public Item()
		{
		}

		public Item(string Text, Color TextColor)
		{
			ItemText = Text;
			ItemTextColor = TextColor;

			myTextLabel = new Label();
			// Each binding names its source property as a string, so renaming ItemText,
			// ItemTextColor or ItemBackgroundColor breaks it without a compile error. The bindings
			// resolve against the label's BindingContext.
			myTextLabel.SetBinding(Label.TextProperty, "ItemText");
			myTextLabel.SetBinding(Label.TextColorProperty, "ItemTextColor");
			myTextLabel.SetBinding(Label.BackgroundColorProperty, "ItemBackgroundColor");
		}

		public Item(string ItemText, Color ItemTextColor, string DescriptionText, Color DescriptionTextColor)
		{
			this.ItemText = ItemText;
			this.ItemTextColor = ItemTextColor;
			this.ItemDescription = DescriptionText;
			this.ItemDescriptionTextColor = DescriptionTextColor;
			// Only this constructor shows the description. The other constructors leave
			// ItemDescriptionIsVisible at false.
			ItemDescriptionIsVisible = true;

			myTextLabel = new Label();
			myTextLabel.SetBinding(Label.TextProperty, "ItemText");
			myTextLabel.SetBinding(Label.TextColorProperty, "ItemTextColor");

			DescriptionLabel = new Label();
			DescriptionLabel.SetBinding(Label.TextProperty, "ItemDescription");
			DescriptionLabel.SetBinding(Label.TextColorProperty, "ItemDescriptionTextColor");
			DescriptionLabel.SetBinding(Label.IsVisibleProperty, "ItemDescriptionIsVisible");
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling property's name, so the ItemText setter raises
		/// "ItemText". The null-conditional call skips the raise when nothing has subscribed.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
