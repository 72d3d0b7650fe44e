/*
 * Common NFC device base that adds nothing to TimeSwitchBaseClass itself.
 */
namespace Save_n_carry.Models.BaseClasses.CoreDevices.CoreNFCDevices
{
    public class CoreNFCDevice : TimeSwitchBaseClass
    {
    }
}
