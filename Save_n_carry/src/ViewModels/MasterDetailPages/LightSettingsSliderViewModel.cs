// Written for this repo (the class was missing): the view model of LightSettingsSliderPage, the slider for a
// light sensor's sun protection or dusk threshold. Save raises the static SaveSliderValueClicked with the
// slider's GradientSliderProps as sender (BTEquipmentSettingsViewModel writes the value to the accessory).
using Save_n_carry.Models;
using Save_n_carry.Models.CustomElements;
using Save_n_carry.Models.Helper;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public class LightSettingsSliderViewModel : INotifyPropertyChanged
    {
        public static event EventHandler SaveSliderValueClicked;

        /// <summary>
        /// Raised after Save or Cancel; the page closes itself.
        /// </summary>
        public event EventHandler CloseRequested;

        public GradientSliderProps Slider { get; }
        public string Headline { get; }
        public string SaveButtonText { get; } = AppLanguages.AppResources.Localization.PopUp_Save;
        public string CancelButtonText { get; } = AppLanguages.AppResources.Localization.PopUp_Cancel;
        public ICommand SaveCommand { get; }
        public ICommand CancelCommand { get; }

        public double SliderValue
        {
            get { return Slider.SliderValue; }
            set
            {
                Slider.SliderValue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ValueText)));
            }
        }

        public string ValueText => $"{Slider.GetFinalSliderValue()}{Slider.Unit}";

        /// <summary>
        /// The scales are those of the light sensor: sun protection up to about 120000 lux in steps of 1000,
        /// dusk up to about 40 lux in steps of 10.
        /// </summary>
        public LightSettingsSliderViewModel(EquipmentSettingsSaveTarget Target, double Value)
        {
            if (Target == EquipmentSettingsSaveTarget.en_DuskFunction)
            {
                Headline = AppLanguages.AppResources.Localization.LightSensorDusk;
                Slider = new GradientSliderProps(0x0, 0x1, 13, 1.47f, 0x0, 10, 1.0, Value, " Lux", 0);
            }
            else
            {
                Headline = AppLanguages.AppResources.Localization.LightSensorSunProtection;
                Slider = new GradientSliderProps(0x0, 0x1, 6650, 1.33f, 0x0, 1000, 1.0, Value, " Lux", 0);
            }

            SaveCommand = new RelayCommand(() =>
            {
                SaveSliderValueClicked?.Invoke(Slider, EventArgs.Empty);
                CloseRequested?.Invoke(this, EventArgs.Empty);
            });
            CancelCommand = new RelayCommand(() => CloseRequested?.Invoke(this, EventArgs.Empty));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
