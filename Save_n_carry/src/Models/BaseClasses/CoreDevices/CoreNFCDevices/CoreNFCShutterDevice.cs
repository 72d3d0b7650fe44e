/*
 * Models an NFC clock with the Shutter function, holding NFC transfer settings, astro properties
 * and rolling-shutter properties.
 */
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.Properties;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreNFCDevices
{

    public class CoreNFCShutterDevice : CoreNFCDevice
    {

        #region TransferTechnology
        public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology()
        {
            Technology = TransferTechnology.en_Transfertechnology.NFC,
        };
        #endregion

        #region ASTRO
        public Astro_Props Astro_Props { get; set; } = new Astro_Props();
        #endregion
        #region RollingShutter
        public RC_Props RC_Props { get; set; } = new RC_Props();
        #endregion
        public CoreNFCShutterDevice()
        {
            // This runs after the base constructors and the property initializers, so each new
            // instance starts with NFC as its technology and Shutter as its function type.
            ClockFunktionType = ClockFunctions.en_ClockfunctionType.Shutter;

        }
    }
}
