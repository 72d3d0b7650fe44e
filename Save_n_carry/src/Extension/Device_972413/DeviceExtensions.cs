/*
 * Defines ReactiveUI objects for a device's time entries and settings, plus the enums they use.
 * Settings creates one object per setting with defaults. Each numeric setting keeps a value, Min
 * and Max bounds and a unit string. Each converts its value to and from a short through
 * Pack_NFC_Data and Unpack_NFC_Data; SummerwinterSettings uses a byte instead. Changes are
 * announced through RaiseAndSetIfChanged. TimeItem also raises its own PropertyChanged and derives
 * its display properties from IsActive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Plugin.BluetoothLE;
using Xamarin.Forms;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using static Save_n_carry.Models.BluetoothLE.AdvertisingResultClasses;
using Plugin.BLE_ProductDefines;
using System.ComponentModel.Design;
using Xamarin.Forms.Internals;
using Save_n_carry.Models.BluetoothLE;




using AppLanguages;


namespace Save_n_carry.Extension.Device_972413
{
    /// <summary>
    /// One time entry with Kanal, Function and Zeit text; IsActive drives Opacity and
    /// StrikeThrough, and Type marks it NightOn or NightOff.
    /// </summary>
    public class TimeItem : ReactiveObject, INotifyPropertyChanged
    {
        private bool _IsActive = default;

        private string zeit;
        public string Kanal { get; set; }
        public string Function { get; set; }
        public string Zeit { get => zeit; set { zeit = value; OnPropertyChanged(); } }

        /// <summary>
        /// Goes through RaiseAndSetIfChanged, which notifies only when the value differs; the
        /// constructor's WhenAnyValue subscription reacts to it.
        /// </summary>
        [Reactive]
        public bool IsActive { get => _IsActive; set => this.RaiseAndSetIfChanged(ref _IsActive, value); }

        public Time_Types Type { get; set; }

        /// <summary>
        /// This declaration hides ReactiveObject's event of the same name: OnPropertyChanged raises
        /// this one, while RaiseAndSetIfChanged raises the base one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private double _Opacity;
        public double Opacity { get => _Opacity; set { _Opacity = value; OnPropertyChanged(); } }

        private TextDecorations _StrikeThrough;
        public TextDecorations StrikeThrough { get => _StrikeThrough; set { _StrikeThrough = value; OnPropertyChanged(); } }

        public TimeItem()
        {
            // Set before subscribing, and WhenAnyValue emits the current value on subscription, so
            // Opacity starts at 1 and StrikeThrough at None.
            IsActive = true;

            // Example: IsActive false gives Opacity 0.3 and a strikethrough; true restores 1 and
            // None.
            this.WhenAnyValue(x => x.IsActive).Subscribe(Activechange =>
            {
                Opacity = Activechange ? 1 : 0.3;
                StrikeThrough = Activechange ? TextDecorations.None : TextDecorations.Strikethrough;
            });
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name; with no subscribers nothing is
        /// raised.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    public class SettingsItem :ReactiveObject
    {

        
        private string _Label = default;
        private string _Value = default;

        [Reactive]
        public string Label { get => _Label; set => this.RaiseAndSetIfChanged(ref _Label, value); }


        [Reactive]
        public string Value { get => _Value; set => this.RaiseAndSetIfChanged(ref _Value, value); }

        /// <summary>
        /// Changes only through Set_SettingsType, and stays ThersholdOn (0) until it is called.
        /// </summary>
        public SettingsItemTypes Settings_Type { get; private set; }

        public void Set_SettingsType(SettingsItemTypes type)
        {
            this.Settings_Type = type; 
        }

    }

    public enum SettingsItemTypes : byte
    {
        ThersholdOn = 0,
        Hysteresis = 1,
        OnSwitchDelay = 2,
        OffSwitchDelay = 3,
        SummerTime = 4,
    }
    
    public class Settings : ReactiveObject
    {
        private Thershold _SwitchOnThershold = default;
        private Hysteresis _Hysteresis = default;
        private SwitchDelay _SwitchOnDelay = default;
        private SwitchDelay _SwitchOffDelay = default;
        private SummerwinterSettings _Summerwinter = default;

        [Reactive]
        public Thershold SwitchOnThershold { get => _SwitchOnThershold; set => this.RaiseAndSetIfChanged(ref _SwitchOnThershold, value); }

        [Reactive]
        public Hysteresis Hysteresis { get => _Hysteresis; set => this.RaiseAndSetIfChanged(ref _Hysteresis, value); }

        [Reactive]
        public SwitchDelay SwitchOnDelay { get => _SwitchOnDelay; set => this.RaiseAndSetIfChanged(ref _SwitchOnDelay, value); }

        [Reactive]
        public SwitchDelay SwitchOffDelay { get => _SwitchOffDelay; set => this.RaiseAndSetIfChanged(ref _SwitchOffDelay, value); }

        [Reactive]
        public SummerwinterSettings Summerwinter { get => _Summerwinter; set => this.RaiseAndSetIfChanged(ref _Summerwinter, value); }
        

        public Settings()
        {
            SwitchOnThershold = new Thershold();

            this.Hysteresis = new Hysteresis();

            // 20 s shows as 00:20 through GetUIValue, and the 80 s off delay as 01:20.
            SwitchOnDelay = new SwitchDelay(TimeSpan.FromSeconds(20));

            SwitchOffDelay = new SwitchDelay(TimeSpan.FromSeconds(80));

            Summerwinter = new SummerwinterSettings();
        }
    }
    
    public class Thershold : ReactiveObject
    {
        private short _SwitchOnValue = default;
        private short _MinThershold = default;
        private short _MaxThershold = default;
        private string _stringUnit = default;

        [Reactive]
        public short SwitchOnValue { get => _SwitchOnValue; set => this.RaiseAndSetIfChanged(ref _SwitchOnValue, value); }

        [Reactive]
        public short MinThershold { get => _MinThershold; set => this.RaiseAndSetIfChanged(ref _MinThershold, value); }

        [Reactive]
        public short MaxThershold { get => _MaxThershold; set => this.RaiseAndSetIfChanged(ref _MaxThershold, value); }

        [Reactive]
        public string stringUnit { get => _stringUnit; set => this.RaiseAndSetIfChanged(ref _stringUnit, value); }
        

        /// <summary>
        /// Returns the value as is: MinThershold and MaxThershold are not applied here or in
        /// Unpack_NFC_Data.
        /// </summary>
        public short Pack_NFC_Data()
        {
            return this.SwitchOnValue;
        }

        public void Unpack_NFC_Data(short data)
        {
            this.SwitchOnValue = data;
        }

        public Thershold()
        {
            this.SwitchOnValue = 100;

            this.MinThershold = 1;

            this.MaxThershold = 1000;

            this.stringUnit = " LUX";
        }
    }
    
    public class Hysteresis : ReactiveObject
    {
        private byte _Value = default;
        private byte _Min = default;
        private byte _Max = default;
        private string _stringUnit = default;

        [Reactive]
        public byte Value { get => _Value; set => this.RaiseAndSetIfChanged(ref _Value, value); }

        [Reactive]
        public byte Min { get => _Min; set => this.RaiseAndSetIfChanged(ref _Min, value); }

        [Reactive]
        public byte Max { get => _Max; set => this.RaiseAndSetIfChanged(ref _Max, value); }

        [Reactive]
        public string stringUnit { get => _stringUnit; set => this.RaiseAndSetIfChanged(ref _stringUnit, value); }






        public short Pack_NFC_Data()
        {

            

            var ret = Convert.ToInt16(this.Value);

            return ret;
        }

        public void Unpack_NFC_Data(short data)
        {
            // The cast keeps only the low 8 bits, so 300 becomes 44 and -1 becomes 255.
            this.Value = (byte)data;
        }

        public Hysteresis()
        {
            this.Value = 10;
            
            this.Min = 1;
            this.Max = 200;

            this.stringUnit = " LUX";
        }
    }

    public class SwitchDelay : ReactiveObject
    {
        /// <summary>
        /// The colon is escaped as a literal, giving minutes and seconds such as 01:20.
        /// </summary>
        private const string TimeFormatter = @"mm\:ss";

        private System.TimeSpan _Value = default;
        private System.TimeSpan _Min = default;
        private System.TimeSpan _Max = default;
        private string _stringUnit = default;

        [Reactive]
        public TimeSpan Value { get => _Value; set => this.RaiseAndSetIfChanged(ref _Value, value); }

        [Reactive]
        public TimeSpan Min { get => _Min; set => this.RaiseAndSetIfChanged(ref _Min, value); }

        [Reactive]
        public TimeSpan Max { get => _Max; set => this.RaiseAndSetIfChanged(ref _Max, value); }

        [Reactive]
        public string stringUnit { get => _stringUnit; set => this.RaiseAndSetIfChanged(ref _stringUnit, value); }
        

        /// <summary>
        /// Min 1 s and Max 599 s (shown as 09:59) are set first; Value is assigned last and is not
        /// clamped to them.
        /// </summary>
        public SwitchDelay(TimeSpan basic)
        {
            this.Min = TimeSpan.FromSeconds(1);

            this.Max = TimeSpan.FromSeconds(599);

            this.stringUnit = " Min.";

            this.Value = basic;
        }

        public short Pack_NFC_Data()
        {
            // Convert.ToInt16 rounds to the nearest second with ties to even (20.5 s packs to 20)
            // and throws OverflowException above 32767 s.
            return Convert.ToInt16(this.Value.TotalSeconds);
        }

        public void Unpack_NFC_Data(short data)
        {
            // Reads the short as whole seconds: 80 gives 1 minute 20 seconds, and a negative short
            // gives a negative TimeSpan.
            this.Value = System.TimeSpan.FromSeconds(Convert.ToDouble(data));
        }

        public string GetUIValue()
        {
            // Hours drop out of the text: 3700 s (1:01:40) displays as 01:40.
            return this.Value.ToString(TimeFormatter);
        }
    }

    public enum Summerwinter : byte
    {
        None = 0,
        EU = 1,
    }

    public class SummerwinterSettings : ReactiveObject
    {
        private Summerwinter _Value = default;

        [Reactive]
        public Summerwinter Value { get => _Value; set => this.RaiseAndSetIfChanged(ref _Value, value); }

        public List<Summerwinter> AvailableSummerWinter_Values { get; private set; }

        public byte Pack_NFC_Data()
        {
            return (byte)this.Value;
        }

        public void Unpack_NFC_Data(byte data)
        {
            // Any byte is accepted, so values without a named member, such as 5, are kept in
            // Value.
            this.Value = (Summerwinter)data;
        }

        public string GetUIValue()
        {
            string Value = string.Empty;

            // Switches on this.Value because the local string shares the property's name.
            switch (this.Value)
            {
                case Summerwinter.EU:
                    Value = AppResources.SommerWinter.SommerWinter.SommerWinter_Europa;
                    break;

                case Summerwinter.None:
                // Unnamed values such as 5 land here and show the same text as None.
                default:
                    Value = AppResources.SommerWinter.SommerWinter.SommerWinter_Ohne;
                    break;
            }

            return Value;
        }
    }

    public enum Time_Types: byte
    {
        NightOn = 0,
        NightOff = 1,
    }


}
