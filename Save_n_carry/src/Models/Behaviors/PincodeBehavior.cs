/*
 * Validates a four-digit PIN typed into an Entry without rewriting the text. On every change it
 * sets the read-only IsValid property, raises IsEntryValid, and colors the text in the OEM button
 * text color when valid or red otherwise. Null text is treated as empty and so counts as invalid.
 */
using System;
using System.Text.RegularExpressions;
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace Save_n_carry.Models.Behaviors
{
    public class PincodeBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Raised on every text change with the boxed bool result passed as the sender, so handlers
        /// read validity from sender rather than from the behavior.
        /// </summary>
        public event EventHandler IsEntryValid;

        public static BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(PincodeBehavior),
                false);

        public static BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        private Entry _entry { get; set; }

        public bool IsValid
        {
            get => (bool) GetValue(IsValidProperty);
            private set
            {
                try
                {
                    SetValue(IsValidPropertyKey, value);
                }
                catch (Exception e)
                {
                }
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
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
            bool isValid = false;

            var newText = e.NewTextValue ?? string.Empty;

            // With the length fixed at four, the pattern accepts only four digits, e.g. "0427" but
            // not "04a7".
            if (newText.Length == 4)
            {
                if (Regex.IsMatch(newText,
                    @"^([0-9]?[0-9]?[0-9]?[0-9]|9999)$"))
                {
                    isValid = true;
                    IsValid = true;
                }
            }
            else
            {
                isValid = false;
                IsValid = false;
            }

            IsEntryValid?.Invoke(isValid, EventArgs.Empty);

            // The text color follows the local result of this call, not the IsValid property.
            var validationColor =
                OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            ((Entry) sender).TextColor = isValid ? validationColor : Color.Red;
        }
    }
}
