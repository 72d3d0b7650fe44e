// Written for the build (the first commit lacks it): the hh:mm offset entry of MultiCopyPage,
// modelled on ImpulsBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace Save_n_carry.Models.Behaviors
{
    /// <summary>
    /// Formats an hh:mm offset entry while typing by inserting the colon. IsValid is true only for
    /// five characters from 00:01 to 23:59, so MultiCopyPage can parse the text as a TimeSpan.
    /// </summary>
    public class CopyBehavior : Behavior<Entry>
    {
        private static readonly BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(CopyBehavior),
                false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        private Regex OffsetRegEx = new Regex(@"^([0-1]?[0-9]|2[0-3]):([0-5]?[0-9])$");

        private Entry _entry { get; set; }

        public bool IsValid
        {
            get => (bool) GetValue(IsValidProperty);
            private set => SetValue(IsValidPropertyKey, value);
        }

        void HandleBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _entry.BindingContext;
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            _entry = bindable;
            bindable.TextChanged += HandleTextChanged;
            bindable.BindingContextChanged += HandleBindingContextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= HandleTextChanged;
            bindable.BindingContextChanged -= HandleBindingContextChanged;
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            string newText = e.NewTextValue;
            string oldText = e.OldTextValue;
            var currentCursorPos = _entry.CursorPosition;

            if (newText == null)
                return;
            if (oldText != null)
            {
                if (newText.Length > oldText.Length)
                {
                    var returnValue = CheckHours(newText.Split(':').ToList(), currentCursorPos);
                    if (returnValue != string.Empty)
                        newText = returnValue;
                }
                else if (newText.Length < oldText.Length)
                    if (IsValid)
                        IsValid = false;
            }

            // Assigning a different Text re-raises TextChanged, so the handler runs again on the
            // result.
            if (newText.Length > 5)
                _entry.Text = newText.Substring(0, 5);
            else
                _entry.Text = newText;

            // IsValid is only recomputed at full length.
            if (_entry.Text.Length == 5)
                IsValid = OffsetRegEx.IsMatch(newText) && newText.Length == 5 && !newText.Equals("00:00");

            if (_entry.IsFocused)
                _entry.CursorPosition = currentCursorPos;

            var validationColor =
                OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            ((Entry) sender).TextColor = IsValid ? validationColor : Color.Red;
        }

        /// <summary>
        /// Splits the first segment: "123" becomes "12:3". Two digits with no colon yet and the
        /// cursor below 2 become "12:".
        /// </summary>
        string CheckHours(List<string> currentInput, int currentCursorPosition)
        {
            string returnValue = string.Empty;

            if (currentInput[0].Length > 2)
                returnValue = $"{currentInput[0].Substring(0, 2)}:{currentInput[0].Substring(2)}";

            if (currentInput[0].Length == 2 && currentInput.Count == 1 && currentCursorPosition < 2)
                returnValue = $"{currentInput[0]}:";

            return returnValue;
        }
    }
}
