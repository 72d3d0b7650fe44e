// Stand-in for Xam.Plugin.Geolocator in this build: the phone stand-in has no GPS receiver, so there is never a position.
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

        public bool IsGeolocationAvailable => false;

        public bool IsGeolocationEnabled => false;

        /// <summary>
        /// No fix was ever taken: null.
        /// </summary>
        public Task<Position> GetLastKnownLocationAsync()
        {
            return Task.FromResult<Position>(null);
        }

        /// <summary>
        /// No receiver to ask: null.
        /// </summary>
        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            return Task.FromResult<Position>(null);
        }
    }
}
