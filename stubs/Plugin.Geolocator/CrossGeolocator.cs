// Stand-in for Xam.Plugin.Geolocator in this build: the phone stand-in's position is the one its host sets (Fix), none by default.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static GeolocatorImplementation Current { get; } = new GeolocatorImplementation();
    }

    public class GeolocatorImplementation
    {
        /// <summary>
        /// Desired accuracy in meters.
        /// </summary>
        public double DesiredAccuracy { get; set; } = 100;

        /// <summary>
        /// The phone's position, set by the phone stand-in; null: no position.
        /// </summary>
        public Position Fix { get; set; }

        public bool IsGeolocationAvailable => Fix != null;

        public bool IsGeolocationEnabled => Fix != null;

        public Task<Position> GetLastKnownLocationAsync()
        {
            return Task.FromResult(Fix);
        }

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            return Task.FromResult(Fix);
        }
    }
}
