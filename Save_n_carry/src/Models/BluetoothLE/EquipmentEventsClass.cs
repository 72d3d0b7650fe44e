using System;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// This event class allow the transfer of Equipment specific events to refresh associated data elsewhere
    /// </summary>
    public static class EquipmentEventsClass
    {
        // Enum used for the EquipmentSettingsChangedEvent messages
        public enum EquipmentChanged
        {
            en_UNKNOWN = 0,
            en_NameChanged,
            en_ConnectionChanged,
            en_SettingsValueChanged
        }

        // The refresh event used for Equipment configuration refresh
        public static event EventHandler EquipmentSettingsChangedEvent;

        // All instances that require an Equipment configuration refresh by Change via app or from the device
        // must fire this event to notify all other Instance(s) to update the settings
        public static void FireEquipmentSettingsChangedEvent(EquipmentChanged Message = EquipmentChanged.en_UNKNOWN)
        {
            // The EquipmentChanged value is passed as the sender, boxed, not the object that fired
            // the event. Handlers must cast sender to EquipmentChanged. Callers that give no
            // reason send en_UNKNOWN.
            EquipmentSettingsChangedEvent?.Invoke(Message, EventArgs.Empty);
        }
    }
}
