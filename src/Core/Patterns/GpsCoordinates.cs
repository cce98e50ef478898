using System;
using Core.Extensions;

namespace Core.Patterns
{
	/// <summary>
	/// A value of ranges between -90.0 and 90.0 inclusive.
	/// </summary>
	public class Latitude : LatLonBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Latitude"/> class.
		/// </summary>
		public Latitude()
			: this(0.0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Latitude"/> class.
		/// </summary>
		/// <param name="latitude">The latitude.</param>
		public Latitude(double latitude)
			: base(-90.0, 90.0, latitude)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Latitude"/> class.
		/// </summary>
		/// <param name="degrees">The latitude degrees.</param>
		/// <param name="minutes">The latitude minutes.</param>
		/// <param name="seconds">The latitude seconds.</param>
		public Latitude(short degrees, ushort minutes, double seconds)
			: this(
				  MathEx.DegreesMinutesSecondsToDecimal(degrees, minutes, seconds)
				  )
		{
		}

		/// <summary>
		/// Creates a copy of the source object.
		/// </summary>
		/// <param name="source"></param>
		public Latitude(Latitude source)
			: base(source)
		{
		}
	}

	/// <summary>
	/// Latitude/Longitude container.
	/// </summary>
	public class LatitudeLongitude
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LatitudeLongitude"/> class.
		/// </summary>
		public LatitudeLongitude() : this(0.0, 0.0)
		{

		}

		/// <summary>
		/// The given instances are stored as they are. The copy constructor below builds new ones
		/// from their values instead.
		/// </summary>
		public LatitudeLongitude(Latitude latitude, Longitude longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LatitudeLongitude"/> class with decimal latitude and longitude values.
		/// </summary>
		/// <param name="latitude">The latitude value.</param>
		/// <param name="longitude">The longitude value.</param>
		public LatitudeLongitude(double latitude, double longitude) : this(new Latitude(latitude), new Longitude(longitude))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LatitudeLongitude"/> class with separated degrees, minutes and seconds values for latitude and longitude.
		/// </summary>
		/// <param name="latitudeDegrees">The latitude degrees.</param>
		/// <param name="latitudeMinutes">The latitude minutes.</param>
		/// <param name="latitudeSeconds">The latitude seconds.</param>
		/// <param name="longitudeDegrees">The longitude degrees.</param>
		/// <param name="longitudeMinutes">The longitude minutes.</param>
		/// <param name="longitudeSeconds">The longitude seconds.</param>
		public LatitudeLongitude(short latitudeDegrees, ushort latitudeMinutes, double latitudeSeconds,
		short longitudeDegrees, ushort longitudeMinutes, double longitudeSeconds)
			: this(new Latitude(latitudeDegrees, latitudeMinutes, latitudeSeconds), new Longitude(longitudeDegrees, longitudeMinutes, longitudeSeconds))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LatitudeLongitude"/> class from another instance.
		/// </summary>
		/// <param name="source">The source instance.</param>
		public LatitudeLongitude(LatitudeLongitude source) : this(source.Latitude.Value, source.Longitude.Value)
		{
		}

		/// <summary>
		/// Calculates the distance in feet between two GPS coordinates.
		/// </summary>
		/// <param name="ll2">The LatitudeLongitude to measure the distance with.</param>
		/// <returns>The distance in feet between the two LatitudeLongitude objects.</returns>
		public double FeetBetween(LatitudeLongitude ll2)
		{
			// Nearly identical points return 0 directly. Otherwise rounding can push the Acos
			// argument just above 1, and Acos would then return NaN.
			if (ll2.Latitude.Value.AreClose(Latitude.Value) && ll2.Longitude.Value.AreClose(Longitude.Value))
				return 0.0;

			var lat1 = Latitude.Radians;
			var lon1 = Longitude.Radians;

			var lat2 = ll2.Latitude.Radians;
			var lon2 = ll2.Longitude.Radians;

			// This is the WGS-84 equatorial radius, applied to the whole Earth as if it were a
			// sphere.
			const double earthRadiusKm = 6378.137;

			// The spherical law of cosines gives the central angle in radians, and angle × radius
			// gives the arc in kilometres. For example, one degree of latitude gives 0.017453 ×
			// 6378.137 ≈ 111.32 km ≈ 365,200 ft.
			var centralAngle = Math.Acos(Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(lon1 - lon2));

			return MathEx.KilometersToFeet(
				centralAngle * earthRadiusKm);
		}

		/// <summary>
		/// The latitude value.
		/// </summary>
		public Latitude Latitude { get; }

		/// <summary>
		/// The longitude value.
		/// </summary>
		public Longitude Longitude { get; }

		/// <summary>
		/// Array value string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ToString(true);
		}

		public string ToString(bool includeDegreeSymbol, bool includeLabels = true, uint maxDecimalPlaces = 10)
		{
			// The latitude part comes first, then ", ", then the longitude part, all with the same
			// options.
			return Latitude.ToString(includeDegreeSymbol, includeLabels, maxDecimalPlaces) + ", " + Longitude.ToString(includeDegreeSymbol, includeLabels, maxDecimalPlaces);
		}
	}

	/// <summary>
	/// Base class for Latitude and Longitude containers.
	/// </summary>
	public class LatLonBase : CorrectedRange<double>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LatLonBase"/> class.
		/// </summary>
		/// <param name="minValue">The minimum value.</param>
		/// <param name="maxValue">The maximum value.</param>
		/// <param name="value">The value.</param>
		protected LatLonBase(double minValue, double maxValue, double value = 0.0) : base(minValue, maxValue, value)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LatLonBase"/> class from another instance.
		/// </summary>
		/// <param name="source"></param>
		protected LatLonBase(LatLonBase source)
			: base(source)
		{
		}

		/// <summary>
		/// Indicates whether this instance is <see cref="Latitude"/> instance.
		/// </summary>
		public bool IsLatitude => this is Latitude;

		/// <summary>
		/// Indicates whether this instance is <see cref="Longitude"/> instance.
		/// </summary>
		public bool IsLongitude => this is Longitude;

		/// <summary>
		/// Gets the <see cref="Value"/> as radians.
		/// </summary>
		public double Radians => MathEx.DegreesToRadians(Value);

		/// <summary>
		/// Converts the decimal value to degrees, minutes and seconds (with the cardinal suffix).
		/// </summary>
		/// <param name="degrees">The degrees.</param>
		/// <param name="minutes">The minutes.</param>
		/// <param name="seconds">The seconds.</param>
		/// <param name="suffix"></param>
		/// <returns></returns>
		public void ToDegreesMinutesSeconds(out ushort degrees, out ushort minutes, out double seconds, out char suffix)
		{
			// A negative latitude gives S, otherwise N. A negative longitude gives W, otherwise E.
			// Zero gets N or E.
			suffix = IsLatitude ? Value < 0 ? 'S' : 'N' : Value < 0 ? 'W' : 'E';

			var value = Math.Abs(Value);

			// The sign lives only in the suffix, so the absolute value is split. For example,
			// -33.5125 gives 33 degrees, then 0.5125 × 60 = 30.75 gives 30 minutes, then 0.75 × 60
			// = 45 seconds, with suffix S.
			degrees = (ushort)Math.Floor(value);
			value -= degrees;
			value *= 60.0;
			minutes = (ushort)Math.Floor(value);
			// Seconds are rounded to a whole number; 60 carries into the minutes, and 60 minutes
			// into the degrees.
			seconds = Math.Round((value - minutes) * 60.0);
			if (seconds >= 60)
			{
				seconds = 0;
				if (++minutes == 60)
				{
					minutes = 0;
					degrees++;
				}
			}
		}

		/// <summary>
		/// Converts the internal decimal value to degrees, minutes and seconds.
		/// </summary>
		/// <returns></returns>
		public string ToDegreesMinutesSeconds()
		{
			ToDegreesMinutesSeconds(out var d, out var m, out var s, out var suffix);
			// Minutes and seconds are padded to two digits. For example, the value above prints as
			// 33°30'45S.
			return $"{d}{Constants.DegreeSymbol}{m:00}{Constants.MinuteSymbol}{s:00}{suffix}";
		}

		/// <summary>
		/// Array value string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ToString(true);
		}

		public string ToString(bool includeDegreeSymbol, bool includeLabel = true, uint maxDecimalPlaces = 10)
		{
			// The label is chosen by runtime type, so it follows whether this is a Latitude or a
			// Longitude instance.
			var label = includeLabel ? (IsLatitude ? "Latitude: " : "Longitude: ") : "";
			var degreeSymbol = includeDegreeSymbol ? Constants.DegreeSymbol : "";
			var value = Value.ToStringEx(maxDecimalPlaces);
			return label + value + degreeSymbol;
		}
	}

	/// <summary>
	/// A value of ranges between -180.0 and 180.0 inclusive.
	/// </summary>
	public class Longitude : LatLonBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Longitude"/> class.
		/// </summary>
		public Longitude()
			: this(0.0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Longitude"/> class.
		/// </summary>
		/// <param name="longitude">The longitude.</param>
		public Longitude(double longitude)
			: base(-180.0, 180.0, longitude)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Longitude"/> class.
		/// </summary>
		/// <param name="degrees">The longitude degrees.</param>
		/// <param name="minutes">The longitude minutes.</param>
		/// <param name="seconds">The longitude seconds.</param>
		public Longitude(short degrees, ushort minutes, double seconds)
			: this(
				  MathEx.DegreesMinutesSecondsToDecimal(degrees, minutes, seconds)
				  )
		{
		}

		/// <summary>
		/// Creates a copy of the source object.
		/// </summary>
		/// <param name="source"></param>
		public Longitude(Longitude source)
			: base(source)
		{
		}
	}
}
