/*
 * Models an NFC clock that runs the Astro function. It carries NFC transfer settings and astro
 * properties, and its constructor sets the clock function type to Astro after the base constructor
 * has run.
 */
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.Properties;

namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreNFCDevices
{
    public class CoreNFCAstroDevice : CoreNFCDevice
    {
        #region Transfertechnologie

        public TransferTechnology TransferTechnology { get; set; } = new TransferTechnology()
        {
            Technology = TransferTechnology.en_Transfertechnology.NFC,
        };
        #endregion
        #region Astro
        public Astro_Props Astro_Props { get; set; } = new Astro_Props();
        #endregion

        public CoreNFCAstroDevice()
        {
            ClockFunktionType = ClockFunctions.en_ClockfunctionType.Astro;
        }

    }
}
