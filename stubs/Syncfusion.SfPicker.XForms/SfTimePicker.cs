// Stand-in for Syncfusion.SfPicker.XForms in this build: the time picker keeps its time, its open
// state and its OK command as bindable properties; nothing is drawn.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.Pickers
{
    public enum PickerMode
    {
        Dialog
    }

    public class SfTimePicker : View
    {
        public static readonly BindableProperty PickerModeProperty =
            BindableProperty.Create(nameof(PickerMode), typeof(PickerMode), typeof(SfTimePicker), PickerMode.Dialog);

        public static readonly BindableProperty ShowFooterProperty =
            BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfTimePicker), false);

        public static readonly BindableProperty TimeProperty =
            BindableProperty.Create(nameof(Time), typeof(TimeSpan), typeof(SfTimePicker), default(TimeSpan));

        public static readonly BindableProperty OkCommandProperty =
            BindableProperty.Create(nameof(OkCommand), typeof(ICommand), typeof(SfTimePicker), null);

        public static readonly BindableProperty FormatProperty =
            BindableProperty.Create(nameof(Format), typeof(int), typeof(SfTimePicker), 0);

        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfTimePicker), false);

        public PickerMode PickerMode
        {
            get => (PickerMode)GetValue(PickerModeProperty);
            set => SetValue(PickerModeProperty, value);
        }

        /// <summary>
        /// Whether the dialog shows its OK/Cancel row.
        /// </summary>
        public bool ShowFooter
        {
            get => (bool)GetValue(ShowFooterProperty);
            set => SetValue(ShowFooterProperty, value);
        }

        public TimeSpan Time
        {
            get => (TimeSpan)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        /// <summary>
        /// Run when the dialog is confirmed with OK.
        /// </summary>
        public ICommand OkCommand
        {
            get => (ICommand)GetValue(OkCommandProperty);
            set => SetValue(OkCommandProperty, value);
        }

        /// <summary>
        /// The number of the time format the picker shows; the page sets it as a plain number.
        /// </summary>
        public int Format
        {
            get => (int)GetValue(FormatProperty);
            set => SetValue(FormatProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
    }
}
