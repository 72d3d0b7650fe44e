// Written for this repo (the behavior was missing): checks a name entry (DeviceNameEntryView); a name is
// valid when it is not empty. IsInputValidEvent hands the result as sender on every change.
using System;
using Xamarin.Forms;

namespace Save_n_carry.Models.Behaviors
{
    public class EntryBehavior : Behavior<Entry>
    {
        public event EventHandler IsInputValidEvent;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += HandleTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= HandleTextChanged;
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            IsInputValidEvent?.Invoke(!string.IsNullOrEmpty(e.NewTextValue), EventArgs.Empty);
        }
    }
}
