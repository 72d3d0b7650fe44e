// Stand-in for the maker's BLE product defines, which the repo lacks. It holds only the members
// that Plugin.Clocks and the app use. The real numeric ids are not known: members are numbered in
// order, except where the app compares them with numbers (see the enums' comments), and a name that
// means the same as another is an alias of it.
namespace Plugin.BLE_ProductDefines
{
    public static class BLEProductDefines
    {
        /// <summary>
        /// OEM of a device (sent in its advertising) and of an app edition (OEMModel.OEMApp).
        /// </summary>
        public enum en_oem_id
        {
            en_oem_undefined,
            OEM_UNKNOWN = en_oem_undefined,
            VALTAREX,
            VelteNix,
            OEM_VELTENIX = VelteNix,
            en_veltenix_watchdog = VelteNix,
            // OEM_HUGO_MUELLER: the edition whose colour style and resource keys say HM, which
            // are VelteNix's (OEMModel.StyleColors.en_VelteNix, AppName_HM, OEM_HM_*).
            OEM_HUGO_MUELLER = VelteNix,
            // The HM catalogue's devices; Clocks.GenerateRC214Pro4 gives the same devices VelteNix.
            miderel_velrevia = VelteNix,
            // The Android head's edition: it loads the HM catalogue (HM_SC_List) for it.
            OBDAREX = VelteNix,
            TalbeFen,
            OEM_TALBEFEN = TalbeFen,
            en_talbefen = TalbeFen,
            // The MM catalogue's devices; TalbeFen's colour style and resource keys say MM.
            MM = TalbeFen,
            Zalmevex,
            OEM_ZALMEVEX = Zalmevex,
            en_zalmevex = Zalmevex,
            Daltator,
            OEM_DALTATOR = Daltator,
            MELDANIX,
            OEM_MELDANIX = MELDANIX,
            en_meldanix = MELDANIX,
            Meldanix_Elektronik_AG_0 = MELDANIX,
            Bridarix_Schweiz_Sagl_4,
            Garderex_Audax,
            Valderix_AB,
            Garderex_SpA,
            Ixlavik,
            ZG,
            DE,
            OEM_ID,
            OEM_BRILANIA,
            OEM_CUSTOMIZED_SAVE_AND_CARRY,
            en_boc_begleitpuck,
            en_boc_2t,
            En_oem_abus_220584_2,
            En_oem_oj0,
            En_oem_oj4,
            En_oem_ojr
        }

        /// <summary>
        /// Other makers' OEM ids, compared with the same advertised OEM id as en_oem_id, so they
        /// continue its numbering.
        /// </summary>
        public enum E_OEM_ID
        {
            en_OEM_Generic_SunProCZ = en_oem_id.En_oem_ojr + 1,
            en_OEM_Hama
        }

        public enum E_Manufacturer_ID
        {
            en_Manufacturer_ID_1586 = 1586
        }

        /// <summary>
        /// Clock type of a device, sent with its OEM id and clock id.
        /// </summary>
        public enum en_Clock_type
        {
            EIWLICH_UHR,
            MM7595_BT,
            BT_Puck_Bluetooth_LE,
            MELDANIX_SC88_BT,
            Hybrid,
            Hybride_Uhr = Hybrid,
            SC,
            Rolladencomputer,
            Rolladensteuerung = Rolladencomputer,
            Rollladensteuerung = Rolladencomputer,
            // The type the app checks on the SC 44/88/98 pro4 models, which the catalogue builds
            // (GenerateSC8840, GenerateSC98pro4) with Solar_Funkuhr.
            Solar_Funkuhr,
            SC_Plus = Solar_Funkuhr,
            Solar_Clock,
            Schaltuhr,
            Umsetzer,
            Funk8Kanal,
            BLE_3622_RC,
            termin_battery,
            termin_230
        }

        /// <summary>
        /// Device type byte of the advertising (DeviceType). A hybrid device advertises the clock
        /// type Hybrid (ClockTypeCheckerClass compares the same byte with en_Clock_type.Hybrid).
        /// </summary>
        public enum en_DeviceType
        {
            Hybrid_Device = en_Clock_type.Hybrid
        }

        /// <summary>
        /// Bluetooth module types, compared with the same DeviceType byte as en_Clock_type, so they
        /// continue its numbering.
        /// </summary>
        public enum en_BTModule_Type
        {
            NX_PK100 = en_Clock_type.termin_230 + 1,
            Clock_EA,
            NX_RW_S_TH
        }

        public enum en_Elsavio_Veldafen_KlimaTerminal_Type
        {
            HlosksTerminal
        }

        /// <summary>
        /// Device ids (OEM_ClockID) of the termin clocks of OEM DE.
        /// </summary>
        public enum en_Device_ids
        {
            SC44PLUS_05,
            SC44PLUS_9999,
            SC44PLUS_28
        }

        /// <summary>
        /// Hybrid device (group) types. 0 to 5 are the byte a hybrid device advertises as its type
        /// (AdvertisingDecoderClass reads it under the en_ names, CoreBLE keeps it as
        /// Hybrid_DeviceType_ID): 0 an unconfigured device, then the roles an EA clock is set to,
        /// which the app opens as typ1 switching clock, typ2 shutter, typ3 to typ5 climate
        /// (StandardSettingsHelper). Temperature and Hyrostat are 4 and 5: the app also looks for
        /// clocks whose OEM_Hybrid_ClockType equals (int)Thermostat or (int)Hygrostat, and the
        /// catalogue's temperature and hygrostat clocks carry 4 and 5.
        /// </summary>
        public enum en_Hybrid_DeviceType
        {
            en_InvalidDevice = 0,
            Blind = 1,
            Gate = 2,
            Climate = 3,
            Temperature = 4,
            Hyrostat = 5,
            Thermostat = Temperature,
            Hygrostat = Hyrostat,
            typ1 = Blind,
            typ2 = Gate,
            typ3 = Climate,
            typ4 = Temperature,
            typ5 = Hyrostat,
            // The climate roles under the names the climate project and the configuration use.
            EA_46_T = Temperature,
            EA46pro4 = Temperature,
            URB = Temperature,
            EA_56_T = Hyrostat,
            EA46pro5 = Hyrostat,
            UEB = Hyrostat,
            en_SmartClock = 1,
            en_Hybrid_DeviceType_SC_Clock_30 = en_SmartClock,
            en_RadioClock = 2,
            en_Hybrid_DeviceType_ReminderClock_5 = en_RadioClock,
            en_EnOceanConfigurator = 3,
            en_VoltageMeter = 4,
            en_AdvertisingOnly = 5,
            Bluetooth_only,
            Meldanix_NFC,
            Clock,
            WindStormRain,
            Defs_Design3622,
            Defs_Design3622_RC,
            EA36_R,
            EA46_T1_EvmeRix,
            EA46_T2_PelveNo,
            EA46_T3_VelnoLor,
            EA46_T4_SysaLia,
            EA46_T5_VelvoRa,
            HYBRID_DEVICE_TYPE_ANDROID_APP,
            HYBRID_DEVICE_TYPE_HYBRID_CLOCK,
            HYBRID_DEVICE_TYPE_HYBRID_MASTER,
            HYBRID_DEVICE_TYPE_PC_SOFTWARE,
            HYBRID_DEVICE_TYPE_PC_SOFTWARE_FACTORY,
            Hybrid_universal,
            Hybrid_HeaterSS,
            Hybrid_BasicSS,
            en_Hybrid_DeviceType_Clock_4,
            hy_ea_RF,
            hy_ea_RF_Redlab_or_eMail
        }

        /// <summary>
        /// Hybrid clock types of a blind device (ListOfHybridTypes).
        /// </summary>
        public enum en_Hybrid_ClockTypes
        {
            Rollladen,
            RollladenJalousie
        }

        public enum en_Hybrid_ClockType_SC
        {
            en_NotDefiend,
            en_DuoT1_Battery,
            en_DuoT1_Energy_Harvesting
        }

        public enum en_Hybrid_ClockType_RC
        {
            en_NotDefiend,
            en_DuoT1_PLUS
        }

        /// <summary>
        /// The hardware of an EA clock: the catalogue's OEM_ClockID and the advertised Device_ID
        /// (EA 36.22: 0, EA 46.22: 1, EA 16.11: 2). EA40 is the one-channel EA 16.11: the app reads
        /// a single external input for it, and puts both climate modes on channel 0 (EA46pro4).
        /// </summary>
        public enum en_Hybrid_Device
        {
            EA36,
            EA46,
            EA40,
            EA46_T_oder_EA56_T = EA46,
            EA_Universal = EA40,
            EA46pro4 = EA40
        }

        /// <summary>
        /// Shutter controllers of miderel_velrevia (VelteNix); the value is the device's
        /// OEM_ClockID. Plugin.Clocks also knows it as en_VelteNix_Rolladencomputer.
        /// </summary>
        public enum en_MiderelVelrevia_Rolladencomputer
        {
            RC26_14_pro4
        }
    }
}
