/*
 * Configures the week-program variant of the BLE 36.22 clock and manages its external inputs. The
 * constructor sets general defaults, then fills in transfer identifiers and the external-input
 * definitions and channels. GetExtInputList turns those channels into grouped view items, and
 * ChangeSettings opens the external-input page with them when that setting is chosen. GetUIOptions
 * appends the external-input item and, only while cycle 1 is active, its pulse and pause items.
 * EA4622_SC_Week inherits all of this and changes only the name and clock ID.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreBLEDevices;
using Save_n_carry.Models.BaseClasses.Converter;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BaseClasses.Helper;
using Save_n_carry.Models.BaseClasses.Properties;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RemoteSettings;
using ExternalInputDefinition = Save_n_carry.Models.BaseClasses.Properties.ExternalInputDefinition;

namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class EA3622_SC_Week : CoreBLEWeekDevice
    {

        #region ExternalInput
        /// <summary>
        /// The initializer creates this before any constructor body runs, so GenerateExternalInput
        /// can assign its lists without a null check.
        /// </summary>
        public ExternalInput_Props ExternalInput_Props { get; set; } = new ExternalInput_Props();
        #endregion

        public EA3622_SC_Week()
        {
            ChannelCount = 2;
            Clockname = $"EA 36.22 pro4 [SC Week]";
            SummertimeProps.SummertimeRule = SummerTimes.en_SummerTimes.Mitteleuropa;
            SummertimeProps.AvailableSummertimeRules = new List<SummerTimes.en_SummerTimes>()
            {
                    SummerTimes.en_SummerTimes.ohne,
                    SummerTimes.en_SummerTimes.Mitteleuropa,
            };
            MaxSWTs = 100;
            SWTList = new SWTListClass();

            // Both helpers run after the base constructor, so their values overwrite any base
            // defaults for TransferTechnology and start the external-input lists afresh.
            GenerateTransferTechnology();
            GenerateExternalInput();
        }

        private void GenerateTransferTechnology()
        {
            TransferTechnology.OEM_ID = BLEProductDefines.en_oem_id.OEM_ID;
            TransferTechnology.OEM_ClockType = BLEProductDefines.en_Clock_type.BLE_3622_RC;
            TransferTechnology.OEM_ClockID = 0;
            TransferTechnology.OEM_Hybrid_DeviceType = BLEProductDefines.en_Hybrid_DeviceType.Defs_Design3622;
            TransferTechnology.OEM_Hybrid_ClockType = 0;
        }

        #region External Input

        private void GenerateExternalInput()
        {
            // A new list replaces any earlier definitions, so calling this again does not
            // duplicate the Button and Switch entries.
            ExternalInput_Props.InputDefinitions = new List<ExternalInputDefinition>();
            ExternalInput_Props.InputDefinitions.Add(GenerateExternalInputButtonDefinitions());
            ExternalInput_Props.InputDefinitions.Add(GenerateExternalInputSwitchDefinitions());

            // The channel count here is fixed at 2 and is not read from ChannelCount, so changing
            // one does not change the other.
            int NumberOfChannelsToCreate = 2;
            ExternalInput_Props.InputChannels = GenerateExternalInputChannels(NumberOfChannelsToCreate);
        }

        /// <summary>
        /// Button mode offers Toggle and StairwayTimer, while the Switch definition below offers
        /// Toggle only.
        /// </summary>
        private ExternalInputDefinition GenerateExternalInputButtonDefinitions()
        {
            return new ExternalInputDefinition()
            {
                InputMode = ExternalInputModes.Button,
                AvailableInputFunctions = new List<ExternalInputFunctions>()
                {
                    ExternalInputFunctions.Toggle,
                    ExternalInputFunctions.StairwayTimer,
                }
            };
        }

        private ExternalInputDefinition GenerateExternalInputSwitchDefinitions()
        {
            return new ExternalInputDefinition()
            {
                InputMode = ExternalInputModes.Switch,
                AvailableInputFunctions = new List<ExternalInputFunctions>()
                {
                    ExternalInputFunctions.Toggle,
                }
            };
        }

        private List<ExternalInputChannel> GenerateExternalInputChannels(int ChannelsToCreate)
        {
            var Channels2Return = new List<ExternalInputChannel>();
            // Channels are numbered from 1, so a ChannelsToCreate of 2 yields channels 1 and 2,
            // and 0 or less yields an empty list. Each channel starts with the Toggle function in
            // Button mode.
            for (int i = 1; i <= ChannelsToCreate; i++)
            {
                Channels2Return.Add(new ExternalInputChannel()
                {
                    ChannelNumber = i,
                    ExternalInputFunction = ExternalInputFunctions.Toggle,
                    ExternalInputMode = ExternalInputModes.Button,
                });
            }

            return Channels2Return;
        }

        #endregion
        public override RemoteSettingsClass.RemoteSettingsList GetUIOptions()
        {
            var List = base.GetUIOptions();
            List.Add(SettingsToUiConverter.Create_ExtInput());

            // The cycle on/off item is always added, and the pulse and pause items follow only
            // when the cycle is active, so the list holds the base items plus 2, or plus 4.
            List.Add(SettingsToUiConverter.CreateCylce_X(RemoteSettingsClass.en_Settings.en_Cycle_1, Cycle1_Props.Cycle.Aktiv));
            if (Cycle1_Props.Cycle.Aktiv)
            {
                List.Add(SettingsToUiConverter.CreateCycle_x_Pulse(RemoteSettingsClass.en_Settings.en_Cycle1_Pulse,
                                                                   Cycle1_Props.Cycle.Puls.Hours,
                                                                   Cycle1_Props.Cycle.Puls.Minutes,
                                                                   Cycle1_Props.Cycle.Puls.Seconds));
                List.Add(SettingsToUiConverter.CreateCycle_x_Pause(RemoteSettingsClass.en_Settings.en_Cycle1_Pulse,
                                                                  Cycle1_Props.Cycle.Pause.Hours,
                                                                  Cycle1_Props.Cycle.Pause.Minutes,
                                                                  Cycle1_Props.Cycle.Pause.Seconds));
            }

            return List;
        }

        public override async Task<string> ChangeSettings(RemoteSettingsClass.RemoteSettings value)
        {
            // A non-empty base result is returned at once, and only an empty one lets this class
            // try its own settings.
            var Result = await base.ChangeSettings(value);
            if (Result != string.Empty)
                return Result;

            string DisplayString = string.Empty;
            // Only en_ExtInput is handled here, and any other setting that the base left empty
            // yields an empty string.
            switch (value.ItemSettings)
            {
                case RemoteSettingsClass.en_Settings.en_ExtInput:
                    // The channel list is built fresh from ExternalInput_Props on each call, so
                    // the page shows the current channel state.
                    DisplayString = await OpenPopUpOrPageOnce(SettingsHelper.OpenExtInputPage(GetExtInputList()));
                    break;
            }
            return DisplayString;

        }

        #region

        /// <summary>
        /// Builds one group per input channel, in channel order, with GroupID equal to the channel
        /// number and a localized channel label followed by that number.
        /// </summary>
        public virtual List<ExtInputList> GetExtInputList()
        {
            List<ExtInputList> GroupList = new List<ExtInputList>();
            foreach (var ExtInputChannel in ExternalInput_Props.InputChannels)
            {
                ExtInputList GroupItem = new ExtInputList();
                GroupItem.GroupID = ExtInputChannel.ChannelNumber;
                GroupItem.ChannelName = $"{AppLanguages.AppResources.Localization.Kanal} {ExtInputChannel.ChannelNumber}";
                GroupItem.IsChannelSwitchVisible = true;
                // Because the switch is set visible just above, the group's active toggle mirrors
                // the channel's IsExternalInputActive.
                if (GroupItem.IsChannelSwitchVisible)
                    GroupItem.IsActiveSwitchToggeld = ExtInputChannel.IsExternalInputActive;
                else
                    GroupItem.IsActiveSwitchToggeld = false;

                CreateChannelViewItems(ExtInputChannel, ExtInputChannel.ChannelNumber).ForEach(item => GroupItem.Add(item));
                GroupList.Add(GroupItem);
            }

            return GroupList;
        }

        /// <summary>
        /// Returns two items per channel, mode then function. Each shows its decoded value with a
        /// trailing " &gt;" and carries the group ID and a CurrentEnum that tells mode from
        /// function.
        /// </summary>
        private List<ExtInputView> CreateChannelViewItems(ExternalInputChannel Channel, int GroupID)
        {
            var Items2Return = new List<ExtInputView>();

            ExtInputView ModeItem = new ExtInputView()
            {
                ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.extInput_Bedienmodus_Label,
                ItemValue = EnumerationToStringConverter.DecodeExtInputModeToString(Channel.ExternalInputMode) + " >",
                GroupID = GroupID,
                CurrentEnum = en_ExtInputCurrentEnum.en_Mode,
                ViewItem = en_ExtInputViews.en_MyTextCellView,
            };

            Items2Return.Add(ModeItem);

            ExtInputView FunctionItem = new ExtInputView()
            {
                ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.extInput_Funktion,
                ItemValue = EnumerationToStringConverter.DecodeExtInputFunctionToString(Channel.ExternalInputFunction) + " >",
                GroupID = GroupID,
                CurrentEnum = en_ExtInputCurrentEnum.en_Function,
            };
            Items2Return.Add(FunctionItem);

            return Items2Return;

        }
        #endregion
    }
}
