using System;
using System.Collections.Generic;
using System.Linq;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Plugin.Clocks
{
    public class TransferTechnology
    {
        private en_Transfertechnology _Technology;



        /// <summary>
        /// Setting NFC rebuilds the password lookup, and that is the only case that touches it.
        /// Switching to another technology leaves any earlier dictionary as it was.
        /// </summary>
        public en_Transfertechnology Technology
        { get { return _Technology; }
            set
            {
                switch (value)
                {
                    case en_Transfertechnology.NFC:
                        // Keyed by each password's numeric value, so GetPasswordFromDictionary can
                        // map a number read from a device back to the enum. Other names of a password
                        // share its value, so the values are made distinct first.
                        NFC_Password_Dict = Enum.GetValues(typeof(en_NFCPasswords)).Cast<en_NFCPasswords>().Distinct().ToDictionary(t => (int) t, t => t);
                        break;
                    case en_Transfertechnology.Bluetooth_Classic:
                        break;
                    case en_Transfertechnology.Bluetooth_LE:
                        break;
                    case en_Transfertechnology.WIFI:
                        break;

                }

                _Technology = value;
                
            }
        }
        
        public enum en_Transfertechnology
        {
            Bluetooth_Classic,
            Bluetooth_LE,
            NFC,
            WIFI,
            // Further technologies the app names; their values follow on from WIFI.
            Infrarot,
            None,
            // Other names the app uses for the technologies above.
            BLE = Bluetooth_LE,
            en_OEMBLE = Bluetooth_LE,
            OEM_Clock = Bluetooth_LE,
            Variable_PRO4 = Bluetooth_LE,
            en_NFC = NFC,
            Variable_SE = NFC

        }


        public Dictionary<int, en_NFCPasswords> NFC_Password_Dict { get; set; } = new Dictionary<int, en_NFCPasswords>();

        /// <summary>
        /// The numeric values are the unlock codes themselves and fit in eight digits. Changing a
        /// value changes the code shown and looked up.
        /// </summary>
        public enum en_NFCPasswords
        {
            SC1813_password = 1181300,
            SC1810_password = 1181000,
            SC1820_password = 1182000,
            SC1814_password = 1181400,
            SC1824_password = 1182400,
            SC173113_password = 2181400,
            SC173110_password = 2181000,
            RC26_password     = 1261400,
            Daemmerung_972413_password = 1972413,
            // Further passwords the app names. Their codes are not known here: they are numbered from 1
            // (0 stays "not found").
            ChangeTimeSwitch = 1,
            TSEasyv2 = 2,
            RequestTransceive = 3,
            RequestTransceive_E14 = 4,
            RequestTransceive_LB = 5,
            RequestTransceive_E14_LB = 6,
            RequestTransceive_1_Scheinwerfer = 7,
            RequestTransceive_3_Störsender = 8,
            RequestTransceive_1_Scheinwerfer_3_Stoersender = 9,
            nfc_PinCode_1111 = 10,
            en_used_000000 = 11,
            en_used_28B4_SC18xx = 12,
            en_used_3CB2_22F5_1810 = 13,
            en_used_3CB2_2315_1823_1824_1820 = 14,
            en_used_3CB2_5B7E_1800D_1810D = 15,
            en_used_3CB2_5B8A_1851 = 16,
            // Other names the app uses for the passwords above.
            PW_1181000 = SC1810_password,
            PW_1181400 = SC1814_password,
            PW_1182000 = SC1820_password,
            PW_1182400 = SC1824_password,
            PW_2181000 = SC173110_password,
            PW_2181400 = SC173113_password,
            PW_1261400 = RC26_password,
            en_used_1261400 = RC26_password,
            en_used_SC18_SC1813 = SC1813_password

        }

        /// <summary>
        /// Holds a value chosen per model; it is not checked against NFC_Password_Dict.
        /// </summary>
        public en_NFCPasswords NFC_Password { get; set; }

        /// <summary>
        /// Pads with leading zeros to eight digits, for example 1181000 becomes "01181000".
        /// </summary>
        public string ConvertPasswortToString(en_NFCPasswords password)
        {
            int passwordNumber = (int)password;

            return string.Format("{0:D8}", passwordNumber);
        }

        /// <summary>
        /// On a missing key, or if Technology was never set to NFC, this returns 0. No member is
        /// defined as 0, so callers must treat 0 as not found.
        /// </summary>
        public en_NFCPasswords GetPasswordFromDictionary(int PasswordNumber)
        {
            en_NFCPasswords password = 0;
            NFC_Password_Dict.TryGetValue(PasswordNumber,out password);
            return password;
        }



        public en_oem_id OEM_ID { get; set; } 
        public int OEM_ClockID { get; set; } 

        public en_Clock_type OEM_ClockType { get; set; }

        public en_Hybrid_DeviceType OEM_Hybrid_DeviceType { get; set; }

        public int OEM_Hybrid_ClockType { get; set;}

        
    }
}
