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
                        // map a number read from a device back to the enum. Two members with the
                        // same value would make ToDictionary throw.
                        NFC_Password_Dict = Enum.GetValues(typeof(en_NFCPasswords)).Cast<en_NFCPasswords>().ToDictionary(t => (int) t, t => t);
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
