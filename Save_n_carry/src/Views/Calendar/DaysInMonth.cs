/*
 * Models one day cell of a calendar month and builds the Xamarin.Forms Label that shows it. Each
 * constructor stores the day number, its text and its colors. It then creates the label and binds
 * the label's text, text color, background and visibility to this object's properties by name.
 * Those bindings resolve only when the label's BindingContext is a DaysInMonth instance.
 */
using System;
using System.ComponentModel;

namespace Save_n_carry.Views.Calendar
{
    using Xamarin.Forms;
    using System.Runtime.CompilerServices;

    public class DaysInMonth : INotifyPropertyChanged
    {
        //*****************************
        // Declare properties of views
        //*****************************
        public int ItemID { get; set; }
        public string TextLabel { get; set; }
        public Label myTextLabel { get; set; }
        /// <summary>
        /// This is the public backing field, so writing it directly skips OnPropertyChanged and a
        /// bound label does not repaint. Assign ItemBackgroundColor instead.
        /// </summary>
        public Color _ItemBackgroundColor = Color.Transparent;
        public Color ItemBackgroundColor
        {
            get { return _ItemBackgroundColor; }
            set { _ItemBackgroundColor = value; OnPropertyChanged(); }
        }

        public Color _ItemTextColor = Color.Black;
        public Color ItemTextColor
        {
            get { return _ItemTextColor; }
            set { _ItemTextColor = value; OnPropertyChanged(); }
        }
        public BoxView BoxViewItem_Left { get; set; }
        public BoxView BoxViewItem_Right { get; set; }
        public BoxView BoxViewItem_Bottom { get; set; }
        public BoxView BoxViewItem_Top { get; set; }
        /// <summary>
        /// Visible, TextLabel and ItemID are plain auto-properties that raise no PropertyChanged,
        /// so changing them after binding does not refresh the label.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// For example, new DaysInMonth(7) gives ItemID 7, TextLabel "7", black text and a
        /// transparent background. Neither constructor sets the four BoxView borders, so they stay
        /// null.
        /// </summary>
        public DaysInMonth(int ID, bool Visible = true)
        {
            ItemID = ID;
            TextLabel = Convert.ToString(ID);
            ItemTextColor = Color.Black;
            this.Visible = Visible;

            myTextLabel = new Label();
            // The binding paths are strings matched to this class's property names, so renaming a
            // property breaks its binding without a compile error.
            myTextLabel.SetBinding(Label.TextProperty, "TextLabel", BindingMode.Default, null);
            myTextLabel.SetBinding(Label.TextColorProperty, "ItemTextColor", BindingMode.Default, null);
            myTextLabel.SetBinding(Label.BackgroundColorProperty, "ItemBackgroundColor", BindingMode.Default, null);
            myTextLabel.SetBinding(Label.IsVisibleProperty, "Visible", BindingMode.Default, null);

            myTextLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            myTextLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;

        }

        /// <summary>
        /// This works like the first constructor, except that the text color comes from the color
        /// argument instead of black.
        /// </summary>
        public DaysInMonth(int ID,Color color, bool Visible = true)
        {
            ItemID = ID;
            TextLabel = Convert.ToString(ID);
            ItemTextColor = color;
            this.Visible = Visible;

            myTextLabel = new Label();
            myTextLabel.SetBinding(Label.TextProperty, "TextLabel", BindingMode.Default, null);
            myTextLabel.SetBinding(Label.TextColorProperty, "ItemTextColor", BindingMode.Default, null);
            myTextLabel.SetBinding(Label.BackgroundColorProperty, "ItemBackgroundColor", BindingMode.Default, null);
            myTextLabel.SetBinding(Label.IsVisibleProperty, "Visible", BindingMode.Default, null);

            myTextLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            myTextLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling setter's property, so each setter
        /// raises the event for itself.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
