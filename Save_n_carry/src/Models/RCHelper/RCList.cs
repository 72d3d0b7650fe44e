/*
 * RCListStruct is one bindable row of a switching-time list. It holds a weekday label, two entries
 * (each a function graphic, a time text, a prefix and a text colour) and a background colour name.
 * Most setters store the value, raise PropertyChanged and then fire a dedicated event for that
 * property, so a listener can follow one field without filtering property names. The two prefix
 * setters raise only PropertyChanged. SWTCreaterClass is a plain holder, without notifications,
 * for one switching time as it is being built.
 */
using Save_n_carry.Models.Project;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Save_n_carry.Models.RCHelper
{
    public class RCListStruct : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain property with no change notification.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Same shape as EventHandler, and every dedicated change event below uses it.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, EventArgs args);
        public event ChangedEventHandler Wochentag_Changed;

        string _WochentagBinding;
        public string WochentagBinding
        {
            get { return _WochentagBinding; }
            set
            {
                _WochentagBinding = value;
                OnPropertyChanged("WochentagBinding");
                // Fires after PropertyChanged, so handlers see the new value, and with no
                // subscriber the null-conditional call does nothing. Every dedicated event in this
                // class follows the same order.
                Wochentag_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ChangedEventHandler FunctionGrafic_FirstEntry_Changed;

        string _FunctionGrafic_FirstEntry;
        public string FunctionGrafic_FirstEntry
        {
            get { return _FunctionGrafic_FirstEntry; }
            set { _FunctionGrafic_FirstEntry = value; OnPropertyChanged("FunctionGrafic_FirstEntry");
                FunctionGrafic_FirstEntry_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ChangedEventHandler SWT_FirstEntry_Changed;
        string _SWT_FirstEntry;
        public string SWT_FirstEntry
        {
            get { return _SWT_FirstEntry; }
            set { _SWT_FirstEntry = value; OnPropertyChanged("SWT_FirstEntry");
                SWT_FirstEntry_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts empty and, unlike the other entry fields, fires no dedicated event.
        /// </summary>
        string _SWT_FirstEntryPreFix = string.Empty;
        public string SWT_FirstEntryPreFix
        {
            get { return _SWT_FirstEntryPreFix; }
            set { _SWT_FirstEntryPreFix = value; OnPropertyChanged("SWT_FirstEntryPreFix"); }
        }

        public event ChangedEventHandler SWT_FirstEntry_TextColor_Changed;
        Xamarin.Forms.Color _SWT_FirstEntry_TextColor = Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color SWT_FirstEntry_TextColor
        {
            get { return _SWT_FirstEntry_TextColor; }
            set { _SWT_FirstEntry_TextColor = value; OnPropertyChanged("SWT_FirstEntry_TextColor");
                SWT_FirstEntry_TextColor_Changed?.Invoke(this, EventArgs.Empty);
            }
        }


        public event ChangedEventHandler FunctionGrafic_SecondEntry_Changed;
        string _FunctionGrafic_SecondEntry;
        public string FunctionGrafic_SecondEntry
        {
            get { return _FunctionGrafic_SecondEntry; }
            set { _FunctionGrafic_SecondEntry = value; 
                OnPropertyChanged("FunctionGrafic_SecondEntry");
                FunctionGrafic_SecondEntry_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ChangedEventHandler SWT_SecondEntry_Changed;
        string _SWT_SecondEntry;
        public string SWT_SecondEntry
        {
            get { return _SWT_SecondEntry; }
            set { _SWT_SecondEntry = value; OnPropertyChanged("SWT_SecondEntry");
                SWT_SecondEntry_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        string _SWT_SecondEntryPreFix = string.Empty;
        public string SWT_SecondEntryPreFix
        {
            get { return _SWT_SecondEntryPreFix; }
            set { _SWT_SecondEntryPreFix = value; OnPropertyChanged("SWT_SecondEntryPreFix"); }
        }

        public event ChangedEventHandler SWT_SecondEntry_TextColor_Changed;
        /// <summary>
        /// Both entry text colours start black, and each has its own change event.
        /// </summary>
        Xamarin.Forms.Color _SWT_SecondEntry_TextColor = Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color SWT_SecondEntry_TextColor
        {
            get { return _SWT_SecondEntry_TextColor; }
            set { _SWT_SecondEntry_TextColor = value; OnPropertyChanged("SWT_SecondEntry_TextColor");
                SWT_SecondEntry_TextColor_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ChangedEventHandler SWTBackgrounColor_Changed;
        /// <summary>
        /// Stored as a colour name string, unlike the Color-typed text colours, and starts as
        /// "Transparent".
        /// </summary>
        string _SWTBackgrounColor = "Transparent";
        public string SWTBackgrounColor
        {
            get { return _SWTBackgrounColor; }
            set { _SWTBackgrounColor = value; OnPropertyChanged("SWTBackgrounColor");
                SWTBackgrounColor_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Holds the data for one switching time under construction, and setting its properties
    /// notifies nothing.
    /// </summary>
    public class SWTCreaterClass
    {
        public int SWT_ID { get; set; }
        public string WeekdayLabel { get; set; }
        public Defines.RCFunctionEnumList ActivFunction { get; set; }
        public int ActiveTime { get; set; }
        /// <summary>
        /// Seven flags, one per weekday slot, in a fresh array for each instance and all false at
        /// first.
        /// </summary>
        public bool[] ActivWeekdays { get; set; } = new bool[7];
        public bool IsThisSWTSelectedByUser { get; set; }
    }
}
