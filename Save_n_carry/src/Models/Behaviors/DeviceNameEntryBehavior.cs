// Written for this repo (the behavior was missing): checks the number part of a device name (DeviceNumberEntryView,
// DeviceNumberEntryPage): valid are exactly four digits, as the device number the clock keeps. IsValid is bound
// to the page's validity flag.
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Save_n_carry.Models.Behaviors
{
    public class DeviceNameEntryBehavior : Behavior<Entry>
    {
        private static readonly BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(DeviceNameEntryBehavior), false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            private set => SetValue(IsValidPropertyKey, value);
        }

        private Entry _entry;

        /// <summary>
        /// A behavior does not inherit the entry's BindingContext, so it is copied for its own binding.
        /// </summary>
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
            IsValid = e.NewTextValue != null && Regex.IsMatch(e.NewTextValue, "^[0-9]{4}$");
        }
    }
}
