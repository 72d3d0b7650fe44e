// Written for this repo (the class was missing): the astro blocking times a device reports (the
// ResultObject of BLEDevice.ReadBlockingTimeAsync), in minutes of the day.
namespace Save_n_carry.Models
{
    public class AstroBlockingStructClass
    {
        /// <summary>
        /// No astro switching before this time in the morning.
        /// </summary>
        public int AstroBlockingMorning { get; set; }
        /// <summary>
        /// No astro switching after this time in the evening.
        /// </summary>
        public int AstroBlockingEvening { get; set; }
    }
}
