using Plugin.Clocks;


namespace Save_n_carry.Models.NFC
{
    /// <summary>
    /// This class holds data of clock connected with a password
    /// Since settings are also stored in EEPROM, passwords are stored in the EEPROM as well
    /// </summary>
    public class EEPROM_Password_Class
    {
        /// <summary>
        /// Password Converted to an Integer  - have a look as string passwords can have leading zeros which are ignored by this property
        /// </summary>
        public int IntPassword { get; set; } = -1;
        /// <summary>
        /// Password converted to a string array - leading zeros are included
        /// </summary>
        public string StringPassword
        {
            get
            {
                if (IntPassword == -1)
                    return string.Empty;
                else
                    return string.Format("{0:D8}", IntPassword);
            }
        }
        /// <summary>
        /// Password stored in the EEPROM and needed to open a connection with or even talk with the clock
        /// </summary>
        public byte[] BytePassword { get; set; } = new byte[] {};
        /// <summary>
        /// The name of the clock the password belongs to. Can be used for status messages
        /// </summary>
        public string ClockName { get; set; } = string.Empty;
    }
}
