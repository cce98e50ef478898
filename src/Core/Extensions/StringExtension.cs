using System.Globalization;
using System.Text;

namespace Core.Extensions
{
    public static class StringExtension
    {
        public static string GetLetters(this string s) => new(s.Where(Char.IsLetter).ToArray());

        public static string ToBase64(this string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        /// <summary>
        /// Parses an invariant date and time, such as "2024-05-01T10:00:00Z", one with an offset,
        /// or "2024-05-01 10:00:00". A time without zone is taken as UTC when assumeUniversal,
        /// otherwise as local; the result is local or UTC kind as toLocal says.
        /// </summary>
        public static DateTime ToDateTime(this string s, bool assumeUniversal, bool toLocal)
        {
            var result = DateTime.Parse(s, CultureInfo.InvariantCulture,
                assumeUniversal ? DateTimeStyles.AssumeUniversal : DateTimeStyles.AssumeLocal);
            return toLocal ? result.ToLocalTime() : result.ToUniversalTime();
        }

        /// <summary>
        /// Invariant parse; a null, empty or unreadable string yields defaultValue.
        /// </summary>
        public static T ToNumber<T>(this string? s, T defaultValue)
        {
            try
            {
                return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
