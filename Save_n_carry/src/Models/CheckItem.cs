// Written for this repo (the class was missing): one switchable row of a multi-choice popup (weekdays of a
// switching time, items of a transfer).
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Save_n_carry.Models
{
    public class CheckItem : INotifyPropertyChanged
    {
        public enum enumTyp
        {
            Wochentage,
            Transfer
        }

        public int ID { get; set; }
        public enumTyp Auswahltyp { get; set; }
        public string Name { get; set; }

        bool _Checked;
        /// <summary>
        /// Each change raises CheckItemChangedstate after PropertyChanged.
        /// </summary>
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                _Checked = value;
                OnPropertyChanged();
                CheckItemChangedstate?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckItemChangedstate;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
