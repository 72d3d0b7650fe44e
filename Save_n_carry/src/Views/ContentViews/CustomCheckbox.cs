// Written for this repo (the control was missing): the app's check box, a small framed box with a check
// mark. A tap toggles Checked while the box is enabled; CheckedChanged reports every new state.
using System;
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public class CustomCheckbox : ContentView
    {
        /// <summary>
        /// propertyChanged fires only when the value really changes, so setting the same value
        /// raises no CheckedChanged.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(CustomCheckbox), false, propertyChanged: OnCheckedChanged);

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set { SetValue(CheckedProperty, value); }
        }

        public event EventHandler<bool> CheckedChanged;

        private readonly Label CheckMark = new Label
        {
            Text = "\u2713",
            FontAttributes = FontAttributes.Bold,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            IsVisible = false
        };

        public CustomCheckbox()
        {
            Frame box = new Frame { Padding = 0, HasShadow = false, CornerRadius = 2, BackgroundColor = Color.White, Content = CheckMark };
            box.SetDynamicResource(Frame.BorderColorProperty, "ButtonDisabledColor");
            CheckMark.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
            Content = box;

            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // A disabled box ignores taps, but setting Checked from code or a binding
                    // still updates it.
                    if (IsEnabled)
                    {
                        Checked = !Checked;
                    }
                })
            });
        }

        private static void OnCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CustomCheckbox checkbox = (CustomCheckbox)bindable;
            checkbox.CheckMark.IsVisible = (bool)newValue;
            // This is raised for taps and for changes from code or bindings alike.
            checkbox.CheckedChanged?.Invoke(checkbox, (bool)newValue);
        }
    }
}
