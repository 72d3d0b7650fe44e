// Written for this repo in place of the maker's GPSChecker plugin (not in the repo), rebuilt from its callers.
namespace Plugin.GPSChecker
{
    public static class CrossGPSChecker
    {
        public static GPSCheckerImplementation Current { get; } = new GPSCheckerImplementation();
    }

    public class GPSCheckerImplementation
    {
        /// <summary>
        /// This machine has no GPS receiver, so GPS is never on.
        /// </summary>
        public bool IsGPSEnabled()
        {
            return false;
        }

        /// <summary>
        /// Opens the device's location settings. This machine has no such settings screen, so
        /// nothing opens; the caller does not wait for the user anyway.
        /// </summary>
        public void OpenGPSSettings()
        {
        }
    }
}
