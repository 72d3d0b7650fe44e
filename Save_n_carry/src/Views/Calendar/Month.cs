/*
 * Holds the bindable state of one calendar month page: the year and month captions, the previous
 * and next navigation texts with their alignments, and the collection of day cells. The properties
 * other than PreView, NextView and MyDaysInMonth raise PropertyChanged through a shared helper
 * when set, so bound views update.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace Save_n_carry.Views.Calendar
{
    public class Month : INotifyPropertyChanged
    {
        /// <summary>
        /// Year is kept as text and starts as "1996" until a caller sets it. The year caption
        /// starts hidden.
        /// </summary>
        string _Year = "1996";
        public string Year
        {
            get { return _Year; }
            set { _Year = value; OnPropertyChanged(); }
        }

        bool _IsYearVisible = false;
        public bool IsYearVisible
        {
            get { return _IsYearVisible; }
            set { _IsYearVisible = value; OnPropertyChanged(); }
        }

        private string _MonthLabel;
        public string MonthLabel
        {
            get { return _MonthLabel; }
            set { _MonthLabel = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// PreView and NextView raise no notification, so a bound view keeps whatever value it read
        /// first.
        /// </summary>
        public string PreView { get; set; }
        public string NextView { get; set; }
        TextAlignment _PreViewTextAlignment;
        public TextAlignment PreViewTextAlignment
        {
            get { return _PreViewTextAlignment; }
            set { _PreViewTextAlignment = value; OnPropertyChanged(); }
        }
        TextAlignment _NextViewTextAlignment;
        public TextAlignment NextViewTextAlignment
        {
            get { return _NextViewTextAlignment; }
            set { _NextViewTextAlignment = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// This is not created here and stays null until a caller assigns a collection. Adding or
        /// removing items then notifies through the collection itself, but replacing the whole
        /// collection raises nothing.
        /// </summary>
        public ObservableCollection<DaysInMonth> MyDaysInMonth { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the setter's property name as the event argument.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
