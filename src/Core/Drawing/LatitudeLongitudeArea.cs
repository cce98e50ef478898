/*
 * Holds a latitude/longitude bounding box and its size in degrees. Create scans coordinates for
 * their minimum and maximum, then pads each side by a margin. ToStringEx writes the four bounds
 * comma-separated in the order min latitude, min longitude, max latitude, max longitude.
 */
using System;
using System.Collections.Generic;
using Core.Extensions;
using Core.Patterns;

namespace Core.Drawing
{
    public class LatitudeLongitudeArea
    {
        public LatitudeLongitudeArea(Latitude minLatitude, Longitude minLongitude, Latitude maxLatitude, Longitude maxLongitude)
        {
            MinLatitude = minLatitude;
            MinLongitude = minLongitude;
            MaxLatitude = maxLatitude;
            MaxLongitude = maxLongitude;
            // Absolute differences keep the spans positive even if min and max are swapped: for
            // example, latitudes 12.5 and 10 give 2.5.
            LatitudeDegrees = Math.Abs(MaxLatitude.Value - MinLatitude.Value);
            LongitudeDegrees = Math.Abs(MaxLongitude.Value - MinLongitude.Value);
        }

        public LatitudeLongitudeArea(double minLatitude, double minLongitude, double maxLatitude, double maxLongitude) :
            this(new Latitude(minLatitude), new Longitude(minLongitude), new Latitude(maxLatitude), new Longitude(maxLongitude)) { }

        public Latitude MaxLatitude { get; }
        public Longitude MaxLongitude { get; }
        public Latitude MinLatitude { get; }
        public Longitude MinLongitude { get; }

        public static LatitudeLongitudeArea Create(IEnumerable<LatitudeLongitude> collection, float enlarge = 0.0005f)
        {
            // Sentinel start values are used so that the first coordinate replaces both the
            // minimum and the maximum on each axis.
            var minLat = Double.MaxValue;
            var maxLat = Double.MinValue;
            var minLon = Double.MaxValue;
            var maxLon = Double.MinValue;
            collection.Enum(ll =>
            {
                var lat = ll.Latitude.Value;
                if (lat < minLat)
                {
                    minLat = lat;
                }
                if (lat > maxLat)
                {
                    maxLat = lat;
                }
                var lon = ll.Longitude.Value;
                if (lon < minLon)
                {
                    minLon = lon;
                }
                if (lon > maxLon)
                {
                    maxLon = lon;
                }
            });
            // For example, latitudes 47.1 to 47.3 with the default margin give 47.0995 to 47.3005.
            return new LatitudeLongitudeArea(minLat - enlarge, minLon - enlarge, maxLat + enlarge, maxLon + enlarge);
        }

        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        public override string ToString() => ToStringEx();

        public string ToStringEx(uint maxDecimalPlaces = 8) =>
            $"{MinLatitude.Value.ToStringEx(maxDecimalPlaces)},{MinLongitude.Value.ToStringEx(maxDecimalPlaces)},{MaxLatitude.Value.ToStringEx(maxDecimalPlaces)},{MaxLongitude.Value.ToStringEx(maxDecimalPlaces)}";
    }
}
