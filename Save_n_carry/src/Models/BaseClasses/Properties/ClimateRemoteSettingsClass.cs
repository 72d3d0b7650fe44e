/*
 * Groups one climate remote's settings: controller type, channel data, an SWT flag, and a headline
 * that starts empty, not null.
 */
using static Save_n_carry.Models.BTDatabase.BT_Device_db;
using Save_n_carry.Models.Project;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class ClimateRemoteSettingsClass
    {
        public ClimateControlReglerTypes reglerTypes { get; set; }
        public string Headline { get; set; } = string.Empty;
        public bt_device_ChannelSettings ChannelData { get; set; }
        public bool IsSWTActive { get; set; }
    }
}
