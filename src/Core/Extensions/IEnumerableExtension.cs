using System.Collections;

namespace Core.Extensions
{
    public static class IEnumerableExtension
    {
        /// <summary>
        /// Not an extension, so it does not compete with Enumerable.Contains. A null source holds nothing.
        /// </summary>
        public static bool Contains<T>(IEnumerable<T>? source, T item) => source != null && source.Contains(item);

        /// <summary>
        /// Calls callback for each item; a null source calls nothing.
        /// </summary>
        public static void Enum<T>(this IEnumerable<T>? source, Action<T> callback) =>
            source.Enum((item, index) => callback(item));

        /// <summary>
        /// Returning false from callback stops the enumeration.
        /// </summary>
        public static void Enum<T>(this IEnumerable<T>? source, Func<T, bool> callback) =>
            source.Enum((item, index) => callback(item));

        /// <summary>
        /// The callback also gets the zero-based index of the item.
        /// </summary>
        public static void Enum<T>(this IEnumerable<T>? source, Action<T, uint> callback) =>
            source.Enum((item, index) =>
            {
                callback(item, index);
                return true;
            });

        public static void Enum<T>(this IEnumerable<T>? source, Func<T, uint, bool> callback)
        {
            if (source != null)
            {
                uint index = 0;
                foreach (var item in source)
                {
                    if (!callback(item, index++))
                    {
                        break;
                    }
                }
            }
        }

        public static void Enum(this IEnumerable? source, Action<object> callback) => source?.Cast<object>().Enum(callback);

        public static void Enum(this IEnumerable? source, Func<object, bool> callback) => source?.Cast<object>().Enum(callback);

        public static void Enum(this IEnumerable? source, Action<object, uint> callback) => source?.Cast<object>().Enum(callback);

        /// <summary>
        /// True when the source holds at least one item.
        /// </summary>
        public static bool IsValid<T>(this IEnumerable<T>? source) => source != null && source.Any();

        /// <summary>
        /// The parameter list of the fields, for example "$Name, $Date".
        /// </summary>
        public static string ToDatabaseParameters<T>(this T[] fields) => String.Join(", ", fields.Select(field => $"${field}"));
    }
}
