/*
 * Describes one item of a group, with a label, a value and two boolean states. Each state setter
 * calls OnPropertyChanged from BaseNotifyPropertyChanged and then raises its own event, so owning
 * code can react to a switch toggle or a validity change. The other properties raise no
 * notification.
 */
using System;
using Xamarin.Forms;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class ExtInputView : BaseNotifyPropertyChanged
    {
        public event EventHandler SwitchStateHasChanged;
        public event EventHandler EntryStateHasChanged;


        public string ItemLabel { get; set; } = string.Empty;

        public string ItemValue { get; set; } = string.Empty;

        private bool _IsTimeValid;
        public bool IsTimeValid
        {
            get
            {
                return _IsTimeValid;
            }
            set
            {
                _IsTimeValid = value;
                OnPropertyChanged(nameof(IsTimeValid));
                // A validity change is reported through EntryStateHasChanged. It is raised on
                // every assignment, including one that repeats the current value.
                EntryStateHasChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool _SwitchState;
        public bool SwitchState 
        { 
            get
            {
                return _SwitchState;
            }
            set
            {
                _SwitchState = value;
                OnPropertyChanged(nameof(SwitchState));
                // Raised after the property notification, so handlers that read SwitchState see
                // the new value.
                SwitchStateHasChanged?.Invoke(this, EventArgs.Empty);
            }
        }


        public int iShownEnum { get; set; }

        public int GroupID { get; set; }

        /// <summary>
        /// New items start with these two defaults until they are set.
        /// </summary>
        public en_ExtInputViews ViewItem { get; set; } = en_ExtInputViews.en_MyTextCellView;

        public en_ExtInputCurrentEnum CurrentEnum { get; set; } = en_ExtInputCurrentEnum.en_Function;
    }
}
