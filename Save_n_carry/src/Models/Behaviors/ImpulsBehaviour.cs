/*
 * Attaches to an Entry and shapes typed digits into an mm:ss value of at most five characters.
 * When text grows, CheckMinutes inserts the colon after the first two digits. The result is
 * written back to the Entry, checked by CheckRegEx, and published through the read-only IsValid
 * property. That property also selects the OEM button text color, or red when invalid. Deleting
 * characters clears IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace Save_n_carry.Models.Behaviors
{
    public class ImpulsBehaviour : Behavior<Entry>
    {
        private static readonly BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(ImpulsBehaviour),
                false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// Both fields accept one or two digits from 0 to 59; the five-character check in
        /// CheckRegEx is what requires two digits on each side.
        /// </summary>
        private Regex ImpulsRegEx = new Regex(@"^([0-5]?[0-9]|59):([0-5]?[0-9]|59)$");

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
            // Copies the Entry's BindingContext, which behaviors do not inherit, so bindings on
            // this behavior resolve against the same context.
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
            bool isTextValid = false;
            var currentCursorPos = _entry.CursorPosition;

            if (newText == null)
                return;
            if (oldText != null)
            {
                if (newText.Length > oldText.Length)
                {
                    var currentInput = newText.Split(':').ToList();

                    var returnValue = CheckMinutes(currentInput, currentCursorPos);
                    if (returnValue != string.Empty)
                        newText = returnValue;
                }
                else if (newText.Length < oldText.Length)
                    if (IsValid)
                        IsValid = false;
            }

            // Text is cut to five characters; a changed Text raises TextChanged again, so the
            // reformatted value passes through this handler once more.
            if (newText.Length > 5)
                _entry.Text = newText.Substring(0, 5);
            else
                _entry.Text = newText;

            isTextValid = CheckRegEx(newText);

            // IsValid is only updated when the Entry holds exactly five characters.
            if (_entry.Text.Length == 5)
                IsValid = isTextValid;

            // Puts back the cursor position captured before Text was reassigned.
            if (_entry.IsFocused)
                _entry.CursorPosition = currentCursorPos++;

            var validationColor =
                OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            ((Entry) sender).TextColor = IsValid ? validationColor : Color.Red;
        }

        /// <summary>
        /// With a first part longer than two characters, splits it after two: ["123"] becomes
        /// ["12","3"] and "12:3", with no colon appended. A lone two-digit part with the cursor
        /// below 2 returns "12:". Any other input returns empty, which the caller treats as no
        /// change.
        /// </summary>
        string CheckMinutes(List<string> currentInput, int currentCursorPosition)
        {
            string returnValue = string.Empty;

            if (currentInput.ElementAt(0).Length > 2)
            {
                var firstPart = currentInput.ElementAt(0).Substring(0, 2);
                var secondPart = currentInput.ElementAt(0).Substring(2, currentInput.ElementAt(0).Count() - 2);
                currentInput.RemoveAt(0);
                currentInput.Insert(0, firstPart);
                currentInput.Insert(1, secondPart);
                returnValue = $"{currentInput.ElementAt(0)}:{currentInput.ElementAt(1)}";
            }

            if (currentInput.First().Length == 2 && currentInput.Count() == 1 && currentCursorPosition < 2)
                returnValue = $"{currentInput.First()}:";


            return returnValue;
        }

        /// <summary>
        /// True only for a pattern match of exactly five characters other than 00:00.
        /// </summary>
        bool CheckRegEx(string input)
        {
            bool returnValue = false;

            if (ImpulsRegEx.IsMatch(input))
            {
                if (input.Length == 5)
                {
                    if (!input.Equals("00:00"))
                    {
                        returnValue = true;
                    }
                    else
                    {
                        returnValue = false;
                    }
                }
                else
                    returnValue = false;
            }
            else
                returnValue = false;

            return returnValue;
        }
    }
}
