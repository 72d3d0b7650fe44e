// Written for this repo (the class was missing): whether a channel of a device switches by astro (the
// ResultObject of BLEDevice.ReadSystemAstroAsync).
namespace Save_n_carry.Models
{
    public class IsAstroHelperClass
    {
        public bool IsAstro { get; set; }
    }
}
