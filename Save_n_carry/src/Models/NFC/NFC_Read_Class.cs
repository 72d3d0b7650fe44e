using System.Collections.Generic;
using System.Linq;
using Plugin.Clocks;

namespace Save_n_carry.Models.NFC
{
    /// <summary>
    /// This class holds NFC data from a clock
    /// </summary>
    public class NFC_Read_Class
    {
        /// <summary>
        /// The message send back by the clock after its NFC command has been received
        /// </summary>
        public List<byte> Payload { get; set; }
        /// <summary>
        /// Stores what password the last reading operation was done with. 
        /// </summary>
        public TransferTechnology.en_NFCPasswords UsedPassword { get; set; }
        /// <summary>
        /// The name of the clock which has the NFC data
        /// </summary>
        public string ClockName { get; set; }
        /// <summary>
        /// The command data which was send to the clock
        /// </summary>
        public List<byte> CommandData { get; set; }
        /// <summary>
        /// Stores if the last reading operation was done on a clock with user (hours) pin active
        /// Needed to display the right informations on the Information_Page which is supposed to work with and without pin
        /// </summary>
        public bool IsPinCodeActive { get; set; }

    }

}
