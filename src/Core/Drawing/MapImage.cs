/*
 * A map image covering a latitude/longitude area. It turns coordinates into pixels with a linear
 * scale on each axis. InitializeCoordinates must run first: it builds the route points and marker
 * rectangles that DrawRoute, DrawRectangles and GetRectangleAt read, and it drops markers that
 * crowd their predecessor. The drawing methods paint straight onto the image, which this object
 * disposes.
 */
using System.Drawing;
using Core.Extensions;
using Core.Patterns;

namespace Core.Drawing
{
    public class MapImage : DisposableObject
    {
        public enum MapTypes
        {
            Aerial, Road
        }

        public MapImage(Image image, LatitudeLongitudeArea area, MapTypes type = MapTypes.Road)
        {
            Area = area;
            Image = image;
            // For example, an 800-pixel-wide image spanning 0.02 degrees of longitude gives 40000
            // pixels per degree.
            PixelsPerDegreeX = image.Width / area.LongitudeDegrees;
            PixelsPerDegreeY = image.Height / area.LatitudeDegrees;
            Type = type;
        }

        public LatitudeLongitudeArea Area { get; }

        public void DrawRectangles(Pen pen = null, Action<Graphics, Rectangle, Pen, bool, bool> drawRectangleCallback = null)
        {
            var localPen = PenOrDefault(pen);
            using (var g = Graphics.FromImage(Image))
            {
                long count = 0;
                if (drawRectangleCallback != null)
                {
                    // The count is needed only so the callback can be told which rectangle is
                    // last.
                    count = Rectangles?.Count() ?? 0;
                }
                Rectangles.Enum((pair, index) =>
                {
                    if (drawRectangleCallback != null)
                    {
                        // The two flags mark the first and the last rectangle.
                        drawRectangleCallback(g, pair.Value, localPen, index == 0, index == count - 1);
                    }
                    else
                    {
                        g.DrawRectangle(localPen, pair.Value);
                    }
                });
                // Only a pen created here is disposed; a pen the caller passed in stays the
                // caller's.
                if (pen == null)
                {
                    localPen.Dispose();
                }
            }
        }

        public void DrawRoute(Pen pen = null)
        {
            var localPen = PenOrDefault(pen);
            using (var g = Graphics.FromImage(Image))
            {
                Point? previous = null;
                // Lines join each point to the one before it, so one point draws nothing.
                Points.Enum(point =>
                {
                    if (previous.HasValue)
                    {
                        g.DrawLine(localPen, previous.Value, point);
                    }
                    previous = point;
                });
                if (pen == null)
                {
                    localPen.Dispose();
                }
            }
        }

        public Point GetPixelLocation(LatitudeLongitude ll)
        {
            // x is measured back from the right edge: with the scale above, a longitude 0.005
            // below the maximum gives 800 - 0.005*40000 = 600. y grows downward from the maximum
            // latitude.
            double x = Image.Width - (Area.MaxLongitude.Value - ll.Longitude.Value) * PixelsPerDegreeX;
            double y = (Area.MaxLatitude.Value - ll.Latitude.Value) * PixelsPerDegreeY;
            return new((int)x.RoundEx(), (int)y.RoundEx());
        }

        public KeyValuePair<LatitudeLongitude, Rectangle>? GetRectangleAt(Point p)
        {
            KeyValuePair<LatitudeLongitude, Rectangle>? result = null;
            Rectangles.Enum(pair =>
            {
                if (pair.Value.Contains(p))
                {
                    result = pair;
                }
                // The callback returns false once a rectangle contains the point; the result stays
                // null if none does.
                return !result.HasValue;
            });
            return result;
        }

        public Image Image { get; private set; }

        public void InitializeCoordinates(IEnumerable<LatitudeLongitude> coordinates, int rectangleSize = 10, int declutterRectangleStrength = 0)
        {
            var points = new List<Point>();
            var rectangles = new List<KeyValuePair<LatitudeLongitude, Rectangle>>();
            // The marker template is centred on each pixel location, and markers are created only
            // for sizes of 2 or more.
            Rectangle rMarker = new(0, 0, rectangleSize, rectangleSize);
            coordinates.Enum(ll =>
            {
                var ptGPS = GetPixelLocation(ll);
                points.Add(ptGPS);
                if (rectangleSize >= 2)
                {
                    rectangles.Add(new KeyValuePair<LatitudeLongitude, Rectangle>(ll, rMarker.CenterAt(ptGPS)));
                }
            });
            var total = rectangles.Count;
            // A strength of 0 means the marker size is used; a negative strength turns
            // decluttering off.
            if (declutterRectangleStrength == 0)
            {
                declutterRectangleStrength = rectangleSize;
            }
            // Remove overlapped markers
            if (total > 0 && declutterRectangleStrength > 0)
            {
                // Each marker is checked against the last marker kept before it, inflated by the
                // strength. With size 10 and strength 10, it is removed when its centre is less
                // than 20 pixels away on both axes.
                for (int i = 1; i < total; i++)
                {
                    var prev = rectangles[i - 1].Value;
                    prev.Inflate(declutterRectangleStrength, declutterRectangleStrength);
                    if (rectangles[i].Value.IntersectsWith(prev))
                    {
                        rectangles.RemoveAt(i);
                        // Going back one index compares the next marker with the same kept
                        // predecessor. The route points are not thinned.
                        i--; total--;
                    }
                }
            }
            // Set
            Points = points.Count > 0 ? points.ToArray() : null;
            Rectangles = total > 0 ? rectangles : null;
        }

        protected override void OnDisposing()
        {
            // The image passed to the constructor is owned here and disposed with this object.
            Image.Dispose();
            Image = null;
        }

        /// <summary>
        /// The default pen is half-transparent red, 3 pixels wide.
        /// </summary>
        private static Pen PenOrDefault(Pen pen) =>
            pen ?? new(Color.FromArgb(128, 255, 0, 0), 3f);

        public IEnumerable<Point> Points { get; private set; }

        public double PixelsPerDegreeX { get; }
        public double PixelsPerDegreeY { get; }

        public IEnumerable<KeyValuePair<LatitudeLongitude, Rectangle>> Rectangles { get; private set; }

        public MapTypes Type { get; }
    }
}
