// Written for this repo (the class was missing): the scan list's (BLEScanViewModel) note how a sensor is made
// visible; only whether it is shown is known.
namespace Save_n_carry.ViewModels
{
    public class SensorDescription
    {
        public bool IsVisible { get; }

        public SensorDescription(bool IsVisible)
        {
            this.IsVisible = IsVisible;
        }
    }
}
