using System.Globalization;

namespace Core.Extensions
{
    public static class NumberExtension
    {
        /// <summary>
        /// True when the values differ by no more than tolerance.
        /// </summary>
        public static bool AreClose(this double a, double b, double tolerance = 1e-6) => Math.Abs(a - b) <= tolerance;

        public static double Half(this double value) => value / 2.0;

        public static int Half(this int value) => value / 2;

        /// <summary>
        /// Rounds half away from zero, e.g. 2.5 gives 3.
        /// </summary>
        public static double RoundEx(this double value) => Math.Round(value, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Rounds to the nearest whole number as T; a value that does not fit T yields defaultValue.
        /// </summary>
        public static T RoundToInteger<T>(this double value, T defaultValue)
        {
            try
            {
                return (T)Convert.ChangeType(value.RoundEx(), typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// The ordinal suffix of a day number: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st.
        /// </summary>
        public static string Suffix(this uint day) =>
            (day % 100) is 11 or 12 or 13 ? "th" : (day % 10) switch { 1 => "st", 2 => "nd", 3 => "rd", _ => "th" };

        /// <summary>
        /// Invariant text with at most maxDecimalPlaces decimals and no trailing zeros, e.g. 1.5 for 1.50.
        /// </summary>
        public static string ToStringEx(this double value, uint maxDecimalPlaces) =>
            value.ToString("0." + new string('#', (int)maxDecimalPlaces), CultureInfo.InvariantCulture);
    }
}
