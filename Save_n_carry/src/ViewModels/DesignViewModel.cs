/*
 * Supplies sample data for a two-panel climate remote screen: a thermostat panel starting at 23.0
 * °C and a humidity panel starting at 55.0 %, each stepped by one unit with its minus and plus
 * buttons. The constructor builds both panels through CreateDefaultActionSettings and wires the
 * button bar's settings button to ShowOptionsPage. ShowOptionsPage converts two fixed channel
 * settings into remote settings items and pushes the remote settings page with them. The device
 * label and name are fixed strings.
 */
using AppLanguages.AppResources;
using Save_n_carry.Models;
using Save_n_carry.Models.BaseClasses.Converter;
using Save_n_carry.Models.BaseClasses.Properties;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.ContentViews.Remote;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.ViewModels
{
    public class DesignViewModel : INotifyPropertyChanged
    {
        enum ReglerTypes
        {
            en_Temperaturregler,
            en_Feuchteregler,
        }

        /// <summary>
        /// Selects which default headline, value and unit CreateDefaultActionSettings applies.
        /// </summary>
        enum ActionDefinitionTypes
        {
            en_Temperature,
            en_Humidity,
        }

        public string MiPuckLabel
        {
            get => _MiPuckLabel;
            set
            {
                _MiPuckLabel = value;
                OnPropertyChanged(nameof(MiPuckLabel));
            }
        }
        private string _MiPuckLabel = " Save'n carry";

        public string FriendlyNameOfConnectedDevice
        {
            get => _FriendlyNameOfConnectedDevice;
            set
            {
                _FriendlyNameOfConnectedDevice = value;
                OnPropertyChanged(nameof(FriendlyNameOfConnectedDevice));
            }
        }
        private string _FriendlyNameOfConnectedDevice = "Kellerregelung";

        private Remote2ActionsClass _FirstActionDefinitions;
        public Remote2ActionsClass FirstActionDefinitions
        {
            get => _FirstActionDefinitions;
            set
            {
                _FirstActionDefinitions = value;
                OnPropertyChanged(nameof(FirstActionDefinitions));
            }
        }


        private Remote2ActionsClass _SecondActionDefinitions;
        public Remote2ActionsClass SecondActionDefinitions
        {
            get => _SecondActionDefinitions;
            set
            {
                _SecondActionDefinitions = value;
                OnPropertyChanged(nameof(SecondActionDefinitions));
            }
        }

        /// <summary>
        /// Created with the settings button shown; the constructor then attaches its command.
        /// </summary>
        private ButtonBarClass _ButtonBar = new ButtonBarClass()
        {
            IsSettingsButtonVisible = true
        };
        /// <summary>
        /// Gets and sets the button bar.
        /// </summary>
        /// <value>The button bar.</value>
        public ButtonBarClass ButtonBar
        {
            get => _ButtonBar;
            set
            {
                _ButtonBar = value;
                OnPropertyChanged(nameof(ButtonBar));
            }
        }

        public DesignViewModel()
        {
            // Both properties are still null at this point, so CreateDefaultActionSettings builds
            // and wires a new panel for each. Assigning the results raises PropertyChanged.
            FirstActionDefinitions = CreateDefaultActionSettings(this.FirstActionDefinitions, ActionDefinitionTypes.en_Temperature);
            SecondActionDefinitions = CreateDefaultActionSettings(this.SecondActionDefinitions, ActionDefinitionTypes.en_Humidity);
            ButtonBar.SettingsTapped = new Command(ShowOptionsPage);
        }

        /// <summary>
        /// Builds settings for two channels: channel A as a temperature regulator with IsSWTActive
        /// false, and channel B as a humidity regulator with IsSWTActive true. Each headline comes
        /// from localization, or is empty when the resource is missing. The converter turns them
        /// into list items, and the settings page is pushed onto the main page's navigation stack.
        /// </summary>
        private async void ShowOptionsPage(object obj)
        {
            List<Save_n_carry.Models.RemoteSettings.RemoteSettingsClass.RemoteSettingsList> Teste = new List<Models.RemoteSettings.RemoteSettingsClass.RemoteSettingsList>();
            Teste = SettingsToUiConverter.CreateMultipleChannelVisibleAndTimeSwitchItems(new List<ClimateRemoteSettingsClass>()
            {
                new ClimateRemoteSettingsClass()
                {
                    ChannelData = new Save_n_carry.Models.BTDatabase.BT_Device_db.bt_device_ChannelSettings()
                    {
                        Channel = Models.BTDatabase.BT_Device_db.en_Channel.Channel_A,
                        User_ChannelName = $"ChannelName A"
                    },
                    Headline = Localization.Temperatureregler ?? "",
                    reglerTypes = Models.BaseClasses.Properties.ClimateControlReglerTypes.en_Temperaturregler,
                    IsSWTActive = false
                },
                new ClimateRemoteSettingsClass()
                {
                    ChannelData = new Save_n_carry.Models.BTDatabase.BT_Device_db.bt_device_ChannelSettings()
                    {
                        Channel = Models.BTDatabase.BT_Device_db.en_Channel.Channel_B,
                        User_ChannelName = $"ChannelName B"
                    },
                    Headline = Localization.RelativFeuchteRegler ?? "",
                    reglerTypes = Models.BaseClasses.Properties.ClimateControlReglerTypes.en_Feuchteregler,
                    IsSWTActive = true
                }
            });

            await Application.Current.MainPage.Navigation.PushAsync(new Save_n_carry.Views.MasterDetailPages.BT_RemoteSettingsPage(Teste));
        }

        /// <summary>
        /// A null argument gets a new panel and a press handler; an existing panel only has its
        /// values reset, so calling this again on the same panel adds no second handler. The
        /// handler captures that panel. Minus lowers dActionValue by 1 and tints the first frame
        /// light blue; plus raises it by 1 and tints the second frame. Starting from 23.0, two
        /// minus presses give 21.0.
        /// </summary>
        private Remote2ActionsClass CreateDefaultActionSettings(Remote2ActionsClass ActionDefinitions, ActionDefinitionTypes definitionType)
        {
            if (ActionDefinitions is null)
            {
                ActionDefinitions = new Remote2ActionsClass();

                ActionDefinitions.OnActionPressed += (Remote2ActionsClass.Actions myAction) =>
                {
                    // The resource is looked up on each press. AccentColor is null when the key is
                    // absent, which selects red for the second frame.
                    Application.Current.Resources.TryGetValue("SecondaryAccentColor", out object AccentColor);
                    switch (myAction)
                    {
                        case Remote2ActionsClass.Actions.en_FirstAction:
                            ActionDefinitions.dActionValue -= 1;
                            ActionDefinitions.FirstActionFrameColor = Color.LightBlue;
                            break;

                        case Remote2ActionsClass.Actions.en_SecondAction:
                            ActionDefinitions.dActionValue += 1;
                            ActionDefinitions.SecondActionFrameColor = AccentColor == null ? Color.Red : (Color)AccentColor;
                            break;

                        default:
                            break;
                    }
                };
            }

            // Temperature sets the headline "Thermostat", value 23.0 and unit °C; humidity sets
            // value 55.0 and unit %. Any other type keeps the panel's current headline, value and
            // unit.
            switch (definitionType)
            {
                case ActionDefinitionTypes.en_Temperature:
                    ActionDefinitions.ActionHeadline = "Thermostat";
                    ActionDefinitions.dActionValue = 23.0;
                    ActionDefinitions.sActionPrefix = "°C";
                    break;

                case ActionDefinitionTypes.en_Humidity:
                    ActionDefinitions.ActionHeadline = "Feuchte";
                    ActionDefinitions.dActionValue = 55.0;
                    ActionDefinitions.sActionPrefix = "%";
                    break;

                default:
                    break;
            }

            // Both types share the same minus and plus button labels.
            ActionDefinitions.FirstActionLabel = "-";
            ActionDefinitions.SecondActionLabel = "+";
            return ActionDefinitions;
        }

        public void OnAppearing()
        {
        }

        #region INotifyPropertyChanged-Implementation

        /// <summary>
        /// Event for Notify property values to the main form
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to cause the Event for property to change if value changes
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Nothing is raised while no binding has subscribed.
            if (PropertyChanged is null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged-Implementation
    }
}
