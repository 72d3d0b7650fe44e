/*
 * Turns a clockType value into a ClockSettings profile by dispatching to one private builder per
 * device family, each defined in its own partial file of Clocks. For most families the switch
 * itself supplies the fixed name, channel count, channel-function list, OEM and device ID. The
 * caller's Name reaches only the shutter builders, and Channel reaches those plus SC514.
 * EasyGPSType is used only by the SC98_Easy_GPS and SC98_Funk cases, and SC514FubkType only by
 * SC514.
 */
using Plugin.Clocks.Clock_ChannelFunctions;
using Plugin.Clocks.Clock_Functions;
using Plugin.Clocks.Clock_Languages;
using Plugin.Clocks.Clock_Options;
using Plugin.Clocks.Clock_Summertimes;
using Plugin.Clocks.Transfer_Technology;
using Plugin.Clocks.ExternalInput;
using Plugin.Clocks.Clock_GPS_and_Address;

using System.Collections.Generic;

using static Plugin.BLE_ProductDefines.BLEProductDefines;
using Plugin.Clocks.RCOutputMode;
using System;

namespace Plugin.Clocks
{
    public static partial class Clocks
    {
        //################################################################################
        /// <summary>
        /// Generates Clocksetting refering to its Type.
        /// </summary>
        /// <param name="Name">Name of clock</param>
        /// <param name="Channel">Amount of available output channels</param>
        /// <param name="EasyGPSType">GPS Type of easy modules for Languagecodes</param>
        /// <param name="SC514FubkType">FUBK Type for SC514, because of different LED.</param>
        /// <returns>New Clocksettings for Clock with refering Type</returns>
        public static ClockSettings GenerateClockSettings(clockType Type, string Name, int Channel, en_EasyGPSType EasyGPSType = en_EasyGPSType.None, en_SC514FubkType SC514FubkType = en_SC514FubkType.STANDARD)
        {
            // Each case returns directly, so no break is needed. A clockType value without a case
            // of its own ends up in default.
            switch (Type)
            {
                // RC26easy gets the caller's name and channel count unchanged, and its builder
                // sets up NFC transfer instead of a Bluetooth LE device ID.
                case clockType.RC26easy:
                    return GenerateRC26Easy(Name, Channel);
                // The three shutter cases pass the caller's Name and Channel through and each
                // picks its own entry from en_VelteNix_Rolladencomputer.
                case clockType.RC214pro4:
                    return GenerateRC214Pro4(Name, Channel, en_VelteNix_Rolladencomputer.RC214pro4_inc_USB);
                case clockType.SSU:
                    return GenerateRC214Pro4(Name, Channel, en_VelteNix_Rolladencomputer.SSU_inc_USB);
                case clockType.Rollomatic_pro4:
                    return GenerateRC214Pro4(Name, Channel, en_VelteNix_Rolladencomputer.Rollomatic);
                // From here on the name and a channel count of 4 are literals, and the caller's
                // Name and Channel are ignored. SC8840 passes its own channel-function list and
                // the SC8840 astro-clock ID, cast to int for OEM_ClockID.
                case clockType.SC8840:
                    return GenerateSC8840("SC8840", 4, ClockChannelFunctions.SC8840ClockChannelFunctions, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.SC8840);
                case clockType.SC98pro4:
                    return GenerateSC98pro4("SC98pro4", 4, ClockChannelFunctions.SC9840ClockChannelFunctions, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.SC98_Pro_4_Inkl_USB_Adap);
                // Megapro reuses the SC98pro4 builder, so it gets the same year-program profile
                // and differs only in ClockName and OEM_ClockID.
                case clockType.Megapro:
                    return GenerateSC98pro4("Megapro", 4, ClockChannelFunctions.SC9840ClockChannelFunctions, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.Megapro);
                case clockType.SC98_Easy_GPS:
                    return GenerateSC98EasyGPS("SC98_Easy_GPS", 4, EasyGPSType, ClockChannelFunctions.SC9840ClockChannelFunctions, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.SC98_Easy_GPS);
                // SC514 takes the caller's Channel but a fixed name, and it is the only case that
                // forwards SC514FubkType.
                case clockType.SC514:
                    return GenerateSC514("SC514", Channel, SC514FubkType);
                // SC98_Funk shares GenerateSC98EasyGPS with SC98_Easy_GPS but passes en_oem_id.ZG
                // and an ID from en_ZG_Funkuhr instead of the VelteNix astro-clock table.
                case clockType.SC98_Funk:
                    return GenerateSC98EasyGPS("SC98_Funk", 4, EasyGPSType, ClockChannelFunctions.SC9840ClockChannelFunctions, en_oem_id.ZG, (int)en_ZG_Funkuhr.SC98_Funk);
                // Solar types build a new channel-function list inline: one entry for the two
                // 10_RC variants with 1 channel, and two entries for the 2-channel variants, so
                // the list length matches the channel count.
                case clockType.Solar_10_RC:
                    return GenerateSolar("Solar_10_RC", 1, new List<ClockChannelFunctions> { ClockChannelFunctions.ChannelFunction_1 }, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.Solar10RC);
                case clockType.Radio_Solar_10_RC:
                    return GenerateSolar("Radio_Solar_10_RC", 1, new List<ClockChannelFunctions> { ClockChannelFunctions.ChannelFunction_1 }, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.Radio_Solar_10_RC);
                // Solar_Funkuhr is given the name string "SolarFunkuhr" and the plain Solar
                // astro-clock ID, while Radio_Solar_Uhr keeps its enum name.
                case clockType.Solar_Funkuhr:
                    return GenerateSolar("SolarFunkuhr", 2, new List<ClockChannelFunctions> { ClockChannelFunctions.ChannelFunction_1, ClockChannelFunctions.ChannelFunction_2 }, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.Solar);
                case clockType.Radio_Solar_Uhr:
                    return GenerateSolar("Radio_Solar_Uhr", 2, new List<ClockChannelFunctions> { ClockChannelFunctions.ChannelFunction_1, ClockChannelFunctions.ChannelFunction_2 }, en_oem_id.VelteNix, (int)en_VelteNix_AstroClock.Radio_Solar_Uhr);
                // RC27_plus_zentrales_System has no case, so it returns null, as does any
                // out-of-range integer cast to clockType. Callers must check the result before
                // using it.
                default:
                    return null;
            }
        }
    }

    //#####################################################################################
    ///Liste der von SC definierten Clocktypes (SC_%Type%.cs)
    public enum clockType { RC26easy, SC514, SC8840, RC214pro4, Rollomatic_pro4, SC98pro4, Megapro, SSU, SC98_Easy_GPS, SC98_Funk, Solar_Funkuhr, Radio_Solar_Uhr, Solar_10_RC, Radio_Solar_10_RC, RC27_plus_zentrales_System }
}
