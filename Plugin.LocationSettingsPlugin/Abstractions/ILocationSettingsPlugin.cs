// Written for this repo in place of the maker's LocationSettingsPlugin (not in the repo), rebuilt from its callers.
namespace Plugin.LocationSettingsPlugin.Abstractions
{
    public interface ILocationSettingsPlugin
    {
        /// <summary>
        /// True when the device's location service is switched on. The context is the platform's
        /// own object (on Android the application context).
        /// </summary>
        bool CheckLocationService(object context);
    }
}
