/*
 * Checks the geographic types: LatitudeLongitude distances in feet and clamping to valid ranges,
 * text in decimal and degrees-minutes-seconds form, and LatitudeLongitudeArea built from points
 * with a margin. Also checks MapImage turning coordinates into pixels, thinning overlapping
 * markers, drawing them and raising its dispose events once.
 */
using Core.Drawing;
using Core.Patterns;

namespace RunAnalyzer.Tests.CoreTests
{
    public class GeoTests
    {
        [Fact]
        public void CoordinatesClampMeasureAndPrint()
        {
            // One degree of latitude is about 365,200 ft; nearly identical points give 0, not NaN.
            Assert.Equal(365_221, new LatitudeLongitude(0, 0).FeetBetween(new LatitudeLongitude(1, 0)), 0);
            Assert.Equal(0.0, new LatitudeLongitude(40, -75).FeetBetween(new LatitudeLongitude(40 + 1e-9, -75 - 1e-9)));

            // Out-of-range input is clamped to the limits, latitude to 90 and longitude to -180.
            var clamped = new LatitudeLongitude(95, -200);
            Assert.Equal(90, clamped.Latitude.Value);
            Assert.Equal(-180, clamped.Longitude.Value);
            Assert.Equal(10, new Longitude(10).Value);

            Assert.Equal("Latitude: 45.25°", new Latitude(45.25).ToString());
            // 0.5125 degrees times 60 is 30.75 minutes, and 0.75 times 60 is 45 seconds; the
            // negative sign becomes S.
            Assert.Equal("33°30'45S", new Latitude(-33.5125).ToDegreesMinutesSeconds());
        }

        [Fact]
        public void AreaIsTheEnlargedBoundingBox()
        {
            var area = LatitudeLongitudeArea.Create(new[] { new LatitudeLongitude(50.01, 10.0), new LatitudeLongitude(50.0, 10.02) });

            // The points span 50.0 to 50.01 by 10.0 to 10.02, and the box grows by 0.0005 degrees
            // on each side, so the spans become 0.011 and 0.021.
            Assert.Equal("49.9995,9.9995,50.0105,10.0205", area.ToString());
            Assert.Equal(0.011, area.LatitudeDegrees, 6);
            Assert.Equal(0.021, area.LongitudeDegrees, 6);
        }

        [Fact]
        public void MapPlacesAndDecluttersMarkers()
        {
            using var map = new MapImage(new Bitmap(1000, 500), new LatitudeLongitudeArea(50, 10, 51, 11));
            // The map covers one degree each way on 1000 by 500 pixels: longitude 10.25 is a
            // quarter of the width, 250, and latitude 50.8 lies 0.2 below the top edge at 51, so
            // 0.2 times 500 gives 100.
            Assert.Equal(new Point(250, 100), map.GetPixelLocation(new LatitudeLongitude(50.8, 10.25)));

            // Pixels x = 100, 105, 150, 160 on y = 100: each marker within the inflated box of the
            // last kept one is dropped, while every point stays on the route.
            var route = new[] { 10.1, 10.105, 10.15, 10.16 }.Select(lon => new LatitudeLongitude(50.8, lon)).ToArray();
            map.InitializeCoordinates(route);
            Assert.Equal(4, map.Points.Count());
            // Markers are 10-pixel squares centred on their points, so only x = 100 and x = 150
            // remain.
            Assert.Equal(new[] { new Rectangle(95, 95, 10, 10), new Rectangle(145, 95, 10, 10) }, map.Rectangles.Select(r => r.Value));
            Assert.Same(route[2], map.GetRectangleAt(new Point(150, 100))!.Value.Key);
            Assert.Null(map.GetRectangleAt(new Point(500, 400)));

            var flags = new List<(bool first, bool last)>();
            map.DrawRectangles(drawRectangleCallback: (g, r, pen, first, last) => flags.Add((first, last)));
            // Only the kept markers are drawn, and the first and last flags mark the two ends of
            // that list.
            Assert.Equal(new[] { (true, false), (false, true) }, flags);

            // A negative declutter strength keeps all four markers.
            map.InitializeCoordinates(route, declutterRectangleStrength: -1);
            Assert.Equal(4, map.Rectangles.Count());
            map.InitializeCoordinates(route, rectangleSize: 1);
            // With rectangleSize 1 no marker list is made, and drawing then never reaches the
            // callback, so flags keeps its two entries.
            Assert.Null(map.Rectangles);
            map.DrawRectangles(drawRectangleCallback: (g, r, pen, first, last) => flags.Add((first, last)));
            Assert.Equal(2, flags.Count);
            map.DrawRoute();

            var events = new List<string>();
            map.Disposing += o => events.Add($"disposing {o.IsDisposing} {map.Image == null}");
            map.Disposed += o => events.Add($"disposed {o.IsDisposed}");
            map.Dispose();
            map.Dispose();
            // Image is already null when Disposing fires, and the second Dispose raises no event.
            Assert.Equal(new[] { "disposing True True", "disposed True" }, events);
        }
    }
}
