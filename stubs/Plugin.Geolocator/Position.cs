// Stand-in for Plugin.Geolocator.Abstractions.Position in this build: only the members the app uses.
using System;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public DateTimeOffset Timestamp { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
