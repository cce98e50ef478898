/*
 * An immutable integer point. The offset methods return new instances, and the class converts to
 * and from Point and LocationModel.
 */
using System.Drawing;
using Core.Models;

namespace Core.Drawing
{
    public class Location
    {
        public Location() { }

        public Location(int x, int y)
        {
            X = x;
            Y = y;
        }

        public Location(Point p) : this(p.X, p.Y) { }

        public Location(Location source) : this(source.X, source.Y) { }

        public Location(LocationModel m) : this(m.X, m.Y) { }

        /// <summary>
        /// This compares coordinates only; Equals is not overridden, so == still compares
        /// references.
        /// </summary>
        public bool AreSame(Location source) => source.X == X && source.Y == Y;

        /// <summary>
        /// Only the origin reports no data, so a real (0,0) cannot be told apart from an unset
        /// location.
        /// </summary>
        public bool HasData => X != 0 || Y != 0;

        public Location Offset(Location offset) => Offset(offset.X, offset.Y);

        public Location Offset(int x, int y) => new(X + x, Y + y);

        public Location OffsetX(int x) => Offset(x, 0);

        public Location OffsetY(int y) => Offset(0, y);

        public LocationModel ToModel() => new() { X = X, Y = Y };

        public Point ToPoint() => new(X, Y);

        public override string ToString() => $"{X},{Y}";

        public int X { get; }
        public int Y { get; }
    }
}
