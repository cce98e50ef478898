using Core.Extensions;
using Quaternion = System.Numerics.Quaternion;
using Vector2 = System.Numerics.Vector2;
using Vector3 = System.Numerics.Vector3;
using Vector4 = System.Numerics.Vector4;

namespace Core
{
	/// <summary>
	/// <see cref="Math"/> Extended
	/// </summary>
	public static class MathEx
	{
		/// <summary>
		/// Celcius to Fahrenheit
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double CelciusToFahrenheit(double temp) => temp * 1.8 + 32.0;

		/// <summary>
		/// Celcius to Kelvin
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double CelciusToKelvin(double temp) => temp + 273.15;

		/// <summary>
		/// Celcius to Rankine
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double CelciusToRankine(double temp) => FahrenheitToRankine(CelciusToFahrenheit(temp));

		/// <summary>
		/// Converts Degrees Minutes Seconds to Decimal.
		/// </summary>
		/// <param name="degrees">The degrees.</param>
		/// <param name="minutes">The minutes.</param>
		/// <param name="seconds">The seconds.</param>
		/// <returns></returns>
		public static double DegreesMinutesSecondsToDecimal(short degrees, ushort minutes, double seconds)
		{
			// Only degrees carries the sign. Minutes and seconds are added to its absolute value,
			// and the sign is restored afterwards. For example, (-33, 30, 45) gives -(33 + 0.5 +
			// 0.0125) = -33.5125.
			var result = (Math.Abs(degrees) + (minutes / 60.0)) + (seconds / 3600.0);

			if (degrees < 0)
				result *= -1;

			return result;
		}

		/// <summary>
		/// One degree is π/180 radians, so 90 gives about 1.5708.
		/// </summary>
		public static double DegreesToRadians(double d) => (Math.PI / 180.0) * d;

		/// <summary>
		/// Convert a traveled distance over time to miles per hour.
		/// </summary>
		/// <param name="distance">The distance.</param>
		/// <param name="time">The time.</param>
		/// <returns></returns>
		public static double DistanceToMilesPerHour(double distance, TimeSpan time)
		{
			// The result is 0 when the distance is not positive or the time is not positive, which
			// avoids dividing by zero. The distance unit per hour comes out, so 1 mile in 60
			// seconds gives 60.
			var result = 0.0;

			if (distance > 0.0 && time.TotalSeconds > 0)
				result = (distance / time.TotalSeconds) * 3600.0;

			return result;
		}

		/// <summary>
		/// Fahrenheit to Celcius
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double FahrenheitToCelcius(double temp) => (temp - 32.0) * (5.0 / 9.0);

		/// <summary>
		/// Fahrenheit to Kelvin.
		/// </summary>
		/// <param name="temp">The temp.</param>
		/// <returns></returns>
		public static double FahrenheitToKelvin(double temp) => FahrenheitToCelcius(temp) + 273.15;

		/// <summary>
		/// Fahrenheit to Rankine
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double FahrenheitToRankine(double temp) => temp + 459.67;

		/// <summary>
		/// Feet Per Minute to Knots
		/// </summary>
		/// <param name="fpm"></param>
		/// <returns></returns>
		public static double FeetPerMinuteToKnots(double fpm) => fpm * 0.00987473;

		/// <summary>
		/// Feet to Kilometers.
		/// </summary>
		/// <param name="feet"></param>
		/// <returns></returns>
		public static double FeetToKilometers(double feet) => feet * 0.0003048;

		/// <summary>
		/// Feet To Meters
		/// </summary>
		/// <param name="feet"></param>
		/// <returns></returns>
		public static double FeetToMeters(this double feet) => feet * 0.3048;

		/// <summary>
		/// Feet to Miles
		/// </summary>
		/// <param name="feet"></param>
		/// <returns></returns>
		public static double FeetToMiles(double feet) => feet * 0.00018939394;

		/// <summary>
		/// Feet to Nautical Miles
		/// </summary>
		/// <param name="feet"></param>
		/// <returns></returns>
		public static double FeetToNauticalMiles(double feet) => feet * 0.000164579;

		/// <summary>
		/// Returns U.S. Gallons as Liters
		/// </summary>
		/// <param name="gallons"></param>
		/// <returns></returns>
		public static double GallonsToLiters(double gallons) => gallons * 3.78541;

		/// <summary>
		/// Convert Inches of mercury to millibars.
		/// </summary>
		/// <param name="inchesOfMercury">The inches of mercury to convert.</param>
		/// <returns>millibars</returns>
		public static double InchesOfMercuryToMillibars(double inchesOfMercury) => inchesOfMercury * 33.863886666667;

		/// <summary>
		/// Inches Of Mercury To Pounds Per Square Inch
		/// </summary>
		/// <param name="inchesOfMercury">in Hg</param>
		/// <returns></returns>
		public static double InchesOfMercuryToPoundsPerSquareInch(double inchesOfMercury) => inchesOfMercury * 0.491154;

		/// <summary>
		/// Kelvin to Celcius.
		/// </summary>
		/// <param name="temp">The temp.</param>
		/// <returns></returns>
		public static double KelvinToCelcius(double temp) => temp - 273.15;

		/// <summary>
		/// Kelvin to Fahrenheit.
		/// </summary>
		/// <param name="temp">The temp.</param>
		/// <returns></returns>
		public static double KelvinToFahrenheit(double temp) => CelciusToFahrenheit(KelvinToCelcius(temp));

		/// <summary>
		/// Kilometers Per Hour to Knots
		/// </summary>
		/// <param name="kph"></param>
		/// <returns></returns>
		public static double KilometersPerHourToKnots(double kph) => kph * 0.5399568;

		/// <summary>
		/// Kilometers Per Hour to Miles Per Hour
		/// </summary>
		/// <param name="kph"></param>
		/// <returns></returns>
		public static double KilometersPerHourToMilesPerHour(double kph) => KilometersToMiles(kph);

		/// <summary>
		/// Kilometers to Feet
		/// </summary>
		/// <param name="kilometers"></param>
		/// <returns></returns>
		public static double KilometersToFeet(double kilometers) => kilometers * 3280.8399;

		/// <summary>
		/// Kilometers to Meters.
		/// </summary>
		/// <param name="kilometers"></param>
		/// <returns></returns>
		public static double KilometersToMeters(double kilometers) => kilometers * 1000.0;

		/// <summary>
		/// Kilometers to Miles.
		/// </summary>
		/// <param name="kilometers"></param>
		/// <returns></returns>
		public static double KilometersToMiles(double kilometers) => kilometers * 0.621371;

		/// <summary>
		/// Converts Knots to Feet Per Minute
		/// </summary>
		/// <param name="knots">Knots to convert</param>
		/// <returns>Value that has been converted to Feet Per Minute</returns>
		public static double KnotsToFeetPerMinute(double knots) => knots * 101.269;

		/// <summary>
		/// Converts Knots to Kilometers Per Hour
		/// </summary>
		/// <param name="knots">The knots.</param>
		/// <returns></returns>
		public static double KnotsToKilometersPerHour(double knots) => knots * 1.852;

		/// <summary>
		/// Knots to Meters Per Second (MPS)
		/// </summary>
		/// <param name="knots"></param>
		/// <returns></returns>
		public static double KnotsToMetersPerSecond(double knots) => knots * 0.5144444;

		/// <summary>
		/// Convert Knots to Miles Per Hour
		/// </summary>
		/// <param name="knots"></param>
		/// <returns></returns>
		public static double KnotsToMilesPerHour(double knots) => knots * 1.1507794480235;

		/// <summary>
		/// Convert U.S. Liters to Gallons
		/// </summary>
		/// <param name="liters"></param>
		/// <returns></returns>
		public static double LitersToGallons(double liters) => liters * 0.264172;

		/// <summary>
		/// Converts Meters Per Second
		/// </summary>
		/// <param name="mps">The MPS.</param>
		/// <returns></returns>
		public static double MetersPerSecondToKnots(double mps) => mps * 1.943844;

		/// <summary>
		/// Meters To Feet
		/// </summary>
		/// <param name="meters"></param>
		/// <returns></returns>
		public static double MetersToFeet(this double meters) => meters * 3.280839895;

		/// <summary>
		/// Meters to Kilometers.
		/// </summary>
		/// <param name="meters">The meters.</param>
		/// <returns></returns>
		public static double MetersToKilometers(double meters) => meters * 0.001;

		/// <summary>
		/// Converts Miles Per Hour to Kilometers Per Hour
		/// </summary>
		/// <param name="mph"></param>
		/// <returns></returns>
		public static double MilesPerHourToKilometersPerHour(double mph) => MilesToKilometers(mph);

		/// <summary>
		/// Miles Per Hour to Knots
		/// </summary>
		/// <param name="mph"></param>
		/// <returns></returns>
		public static double MilesPerHourToKnots(double mph) => mph * 0.8689762;

		/// <summary>
		/// Converts Miles Per Hour to Meters Per Second
		/// </summary>
		/// <param name="mph">The mph.</param>
		/// <returns></returns>
		public static double MilesPerHourToMetersPerSecond(this double mph) => mph * 0.44704;

		/// <summary>
		/// Miles to Feet
		/// </summary>
		/// <param name="miles"></param>
		/// <returns></returns>
		public static double MilesToFeet(double miles) => miles * 5280.0;

		/// <summary>
		/// Miles to Kilometers.
		/// </summary>
		/// <param name="miles"></param>
		/// <returns></returns>
		public static double MilesToKilometers(double miles) => miles * 1.60934;

		/// <summary>
		/// Miles to Meters.
		/// </summary>
		/// <param name="miles"></param>
		/// <returns></returns>
		public static double MilesToMeters(this double miles) => miles * 1609.34;

		/// <summary>
		/// Convert millibars to inches of mercury.
		/// </summary>
		/// <param name="millibars">The millibars to convert.</param>
		public static double MillibarsToInchesOfMercury(double millibars) => millibars * (1.0 / 33.863886666667);

		/// <summary>
		/// Nautical Miles to Feet
		/// </summary>
		/// <param name="nauticalMiles"></param>
		/// <returns></returns>
		public static double NauticalMilesToFeet(double nauticalMiles) => nauticalMiles * 6076.1155;

		/// <summary>
		/// Nautical Miles to Radians
		/// </summary>
		/// <param name="nauticalMiles"></param>
		/// <returns></returns>
		public static double NauticalMilesToRadians(double nauticalMiles) => (1.0 / 3437.74677078492) * nauticalMiles;

		/// <summary>
		/// Normalizes degrees to between 0 and 360 degrees.
		/// </summary>
		/// <param name="degrees"></param>
		/// <param name="roundToZeroGreaterThan">Round to zero when this value or greater is reached.</param>
		/// <returns></returns>
		public static double NormalizeDegrees(double degrees, double roundToZeroGreaterThan = 359.9)
		{
			// C# % keeps the sign of the dividend, so negatives are shifted up by 360. For
			// example, 370 gives 10, -30 gives 330, and -360 gives 360. Values from 0 through 360
			// pass unchanged.
			if (degrees > 360.0)
				degrees %= 360.0;
			else if (degrees < 0.0)
				degrees = 360.0 + degrees % 360.0;

			// Anything above the threshold snaps to 0. With the default of 359.9, both 359.95 and
			// 360 become 0.
			if (degrees > roundToZeroGreaterThan)
				degrees = 0.0;

			return degrees;
		}

		/// <summary>
		/// Points on circle based on angle.
		/// </summary>
		/// <param name="centerX">The center x position.</param>
		/// <param name="centerY">The center y position.</param>
		/// <param name="radius">The radius.</param>
		/// <param name="angle">The angle.</param>
		/// <param name="pointX">The point x.</param>
		/// <param name="pointY">The point y.</param>
		public static void PointOnCircle(double centerX, double centerY, double radius, double angle, out double pointX, out double pointY)
		{
			// The diameter is passed as width and height, because PointOnEllipse takes full
			// extents rather than radii.
			PointOnEllipse(centerX, centerY, radius * 2, radius * 2, angle, out pointX, out pointY);
		}

		/// <summary>
		/// Points the on ellipse.
		/// </summary>
		/// <param name="centerX">The center X position.</param>
		/// <param name="centerY">The center Y position.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="angle">The angle in degrees.</param>
		/// <param name="pointX">The point X position output.</param>
		/// <param name="pointY">The point Y position output.</param>
		public static void PointOnEllipse(double centerX, double centerY, double width, double height, double angle, out double pointX, out double pointY)
		{
			// Subtracting 90 makes angle 0 land at 270°, where sin is -1. On a screen whose Y
			// grows downward, that is the top point, and increasing angles then move clockwise.
			// Angle 90 gives the rightmost point.
			angle = NormalizeDegrees(angle - 90.0);

			// The angle is in degrees and must be converted to radians for Math.Cos and Math.Sin.
			pointX = centerX + width.Half() * Math.Cos(DegreesToRadians(angle));
			pointY = centerY + height.Half() * Math.Sin(DegreesToRadians(angle));
		}

		/// <summary>
		/// Pounds Per Square Inch (PSI) To Inches Of Mercury.
		/// </summary>
		/// <param name="poundsPerSquareInch">PSI</param>
		/// <returns></returns>
		public static double PoundsPerSquareInchToInchesOfMercury(double poundsPerSquareInch) => poundsPerSquareInch * 2.03602;

		/// <summary>
		/// Radians to Degrees
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public static double RadiansToDegrees(double r) => (180.0 / Math.PI) * r;

		/// <summary>
		/// Radianses to Distance
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public static double RadiansToDistance(double r) => 60.0 * (180.0 / Math.PI) * r;

		/// <summary>
		/// Rankine to Fahrenheit
		/// </summary>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double RankineToFahrenheit(double temp) => temp - 459.67;
	}
}
