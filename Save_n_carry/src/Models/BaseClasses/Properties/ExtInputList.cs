/*
 * Holds a group of ExtInputView items and lets bindings and code observe the group's own switch.
 * Setting IsActiveSwitchToggeld first raises PropertyChanged and then
 * ExtInputActiveSwitchHasChanged. GroupID, IsChannelSwitchVisible and ChannelName are plain
 * properties that raise no notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class ExtInputList : List<ExtInputView>, INotifyPropertyChanged
    {
        /// <summary>
        /// When no name is passed, CallerMemberName fills in the caller's member name.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event EventHandler ExtInputActiveSwitchHasChanged;

        public int GroupID { get; set; }

        public bool IsChannelSwitchVisible { get; set; }

        private bool _IsActiveSwitchToggeld;
        public bool IsActiveSwitchToggeld
        {
            get { return _IsActiveSwitchToggeld; }
            set 
            {
                _IsActiveSwitchToggeld = value;
                OnPropertyChanged(nameof(IsActiveSwitchToggeld));
                // Runs after the PropertyChanged notification, and on every assignment, even when
                // the value is unchanged.
                ExtInputActiveSwitchHasChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public List<ExtInputView> Channels
        {
            // Returns this same list rather than a copy, so items added to the group show up here.
            get{ return this; }
        }

        public string ChannelName { get; set; } = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
