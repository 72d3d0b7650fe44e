/*
 * Attaches to an Entry and formats typed digits as hh:mm:ss, with hours limited to 00 to 09,
 * adding colons while the text grows and limiting it to eight characters. Each growing change is
 * split on colons. CheckHours reshapes the hours part in that list, and CheckHoursMinutes, called
 * only if more than one part then exists, reshapes the minutes part; each returns new text or
 * empty for no change. The text is written back to the Entry, and CheckRegEx decides the read-only
 * IsValid property, which picks the OEM button text color or red.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace Save_n_carry.Models.Behaviors
{
    public class ZyklusBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Created read-only; the private key lets the setter below change IsValid, while outside
        /// code can only read or bind it.
        /// </summary>
        private static BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(ZyklusBehavior),
                false);

        public static BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// The first group allows an optional 0 and one digit, so with the eight-character rule in
        /// CheckRegEx hours run 00 to 09 and "10:00:00" fails; minutes and seconds run 0 to 59.
        /// </summary>
        private Regex zyklusRegEx = new Regex(@"^([0-0]?[0-9]|09):([0-5]?[0-9]|59):([0-5]?[0-9]|59)$");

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
            // The Entry's BindingContext is copied because behaviors do not inherit it, so
            // bindings set on this behavior resolve against the same context.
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
            int currentCursorPos = _entry.CursorPosition;

            if (newText == null)
                return;
            if (oldText != null)
            {
                // Only growth is reformatted; any deletion clears IsValid.
                if (newText.Length > oldText.Length)
                {
                    var currentInput = newText.Split(':').ToList();
                    var result1 = CheckHours(currentInput, currentCursorPos);
                    if (result1 != string.Empty)
                        newText = result1;

                    // Counts the list after CheckHours changed it: "0123" becomes ["01","23"] and
                    // "01:23:", and the text stays "01:23:" whether or not CheckHoursMinutes
                    // returns anything for that list.
                    if (currentInput.Count > 1)
                    {
                        var result2 = CheckHoursMinutes(currentInput, currentCursorPos);
                        if (result2 != string.Empty)
                            newText = result2;
                    }
                }
                else if (newText.Length < oldText.Length)
                    if (IsValid)
                        IsValid = false;
            }

            // The text is capped at eight characters; writing a different value to Text raises
            // TextChanged again, so the handler re-runs on the formatted text.
            if (newText.Length > 8)
                _entry.Text = newText.Substring(0, 8);
            else
                _entry.Text = newText;

            isTextValid = CheckRegEx(newText);

            // IsValid is reassigned only at exactly eight characters; until then it keeps its
            // earlier value.
            if (_entry.Text.Length == 8)
                IsValid = isTextValid;

            // Restores the cursor position captured on entry, but only while the Entry has focus.
            if (_entry.IsFocused)
                _entry.CursorPosition = currentCursorPos++;

            var validationColor =
                OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            ((Entry) sender).TextColor = IsValid ? validationColor : Color.Red;
        }

        /// <summary>
        /// Handles the minutes part: when it has more than two characters, ["01","234"] becomes
        /// ["01","23","4"] and "01:23:4". When exactly two parts remain, the second has two
        /// characters and the cursor is below 5, a colon is appended, as in "01:23:". Empty means
        /// no change.
        /// </summary>
        string CheckHoursMinutes(List<string> currentInput, int currentCursorPosition)
        {
            string returnValue = string.Empty;

            if (currentInput.ElementAt(1).Length > 2)
            {
                var firstPart = currentInput.ElementAt(1).Substring(0, 2);
                var secondPart = currentInput.ElementAt(1).Substring(2, currentInput.ElementAt(1).Count() - 2);
                currentInput.RemoveAt(1);
                currentInput.Add(firstPart);
                currentInput.Add(secondPart);
                returnValue = $"{currentInput.First()}:{currentInput.ElementAt(1)}:{currentInput.ElementAt(2)}";
            }

            if (currentInput.ElementAt(1).Length == 2 && currentInput.Count == 2 && currentCursorPosition < 5)
                returnValue = $"{currentInput.First()}:{currentInput.ElementAt(1)}:";


            return returnValue;
        }

        string CheckHours(List<string> currentInput, int currentCursorPosition)
        {
            string returnValue = string.Empty;

            // Splits an hours part of three or four characters after its first two: "012" gives
            // ["01","2"] and "01:2:", while "0123:4" gives ["01","23","4"] and "01:23:4".
            if (currentInput.ElementAt(0).Length > 2 && currentInput.ElementAt(0).Length < 5)
            {
                var firstPart = currentInput.ElementAt(0).Substring(0, 2);
                var secondPart = currentInput.ElementAt(0).Substring(2, currentInput.ElementAt(0).Count() - 2);
                currentInput.RemoveAt(0);
                currentInput.Insert(0, firstPart);
                currentInput.Insert(1, secondPart);
                if (currentInput.Count() == 3)
                    returnValue =
                        $"{currentInput.ElementAt(0)}:{currentInput.ElementAt(1)}:{currentInput.ElementAt(2)}";
                else
                    returnValue = $"{currentInput.ElementAt(0)}:{currentInput.ElementAt(1)}:";
            }

            // Reached only with five or more characters, because the branch above shortens the
            // hours part to two: "012345" becomes "01:23:45".
            if (currentInput.ElementAt(0).Length > 2)
            {
                var firstPart = currentInput.ElementAt(0).Substring(0, 2);
                var secondPart = currentInput.ElementAt(0).Substring(2, 2);
                var thirdPart = currentInput.ElementAt(0).Substring(4, currentInput.ElementAt(0).Count() - 4);
                currentInput.RemoveAt(0);
                currentInput.Insert(0, firstPart);
                currentInput.Insert(1, secondPart);
                currentInput.Insert(2, thirdPart);

                returnValue =
                    $"{currentInput.ElementAt(0)}:{currentInput.ElementAt(1)}:{currentInput.ElementAt(2)}";
            }

            // Appends a colon to a lone two-digit hours part when the cursor is below 2, e.g. "05"
            // becomes "05:".
            if (currentInput.First().Length == 2 && currentInput.Count() == 1 && currentCursorPosition < 2)
                returnValue = $"{currentInput.First()}:";

            return returnValue;
        }

        /// <summary>
        /// Returns true only for a pattern match exactly eight characters long that is not
        /// 00:00:00.
        /// </summary>
        bool CheckRegEx(string input)
        {
            bool returnValue = false;

            if (zyklusRegEx.IsMatch(input))
            {
                if (input.Length == 8)
                {
                    if (!input.Equals("00:00:00"))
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
