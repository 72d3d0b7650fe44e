/*
 * Models an NFC clock with the Week function. It holds NFC transfer settings, and its constructor
 * sets the function type to Week, which subclasses such as SC1810_easy inherit.
 */
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.Properties;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreNFCDevices
{
    public class CoreNFCWeekDevice : CoreNFCDevice
    {

        #region Transfertechnologie

        public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology()
        {
            Technology = TransferTechnology.en_Transfertechnology.NFC,
        };

        #endregion

        public CoreNFCWeekDevice()
        {
            ClockFunktionType = ClockFunctions.en_ClockfunctionType.Week;
        }
    }
}
