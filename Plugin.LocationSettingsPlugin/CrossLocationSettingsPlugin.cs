// Written for this repo in place of the maker's LocationSettingsPlugin (not in the repo), rebuilt from its callers.
using Plugin.LocationSettingsPlugin.Abstractions;

namespace Plugin.LocationSettingsPlugin
{
    public static class CrossLocationSettingsPlugin
    {
        public static ILocationSettingsPlugin Current { get; } = new LocationSettingsPluginImplementation();
    }

    public class LocationSettingsPluginImplementation : ILocationSettingsPlugin
    {
        /// <summary>
        /// This machine has no location service, so it is never switched on.
        /// </summary>
        public bool CheckLocationService(object context)
        {
            return false;
        }
    }
}
