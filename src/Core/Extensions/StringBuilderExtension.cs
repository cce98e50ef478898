using System.Text;

namespace Core.Extensions
{
    public static class StringBuilderExtension
    {
        /// <summary>
        /// Appends name=value pairs as a URL query: '?' before the first, '&amp;' before the rest.
        /// Values are escaped.
        /// </summary>
        public static StringBuilder AppendUrlParameters(this StringBuilder builder, params string[] nameValuePairs)
        {
            for (int i = 0; i < nameValuePairs.Length; i += 2)
            {
                builder.Append(builder.ToString().Contains('?') ? '&' : '?')
                    .Append(Uri.EscapeDataString(nameValuePairs[i])).Append('=')
                    .Append(Uri.EscapeDataString(nameValuePairs[i + 1]));
            }
            return builder;
        }

        /// <summary>
        /// Adds line breaks until the text ends with a blank line. With ifNotEmpty, an empty
        /// builder is left alone, so the breaks only separate items.
        /// </summary>
        public static StringBuilder EndWithDoubleCrLf(this StringBuilder builder, bool ifNotEmpty = true) =>
            builder.EndWith(Constants.DoubleCrLf, ifNotEmpty);

        public static StringBuilder EndWithSingleCrLf(this StringBuilder builder, bool ifNotEmpty = true) =>
            builder.EndWith(Constants.CrLf, ifNotEmpty);

        private static StringBuilder EndWith(this StringBuilder builder, string lineBreaks, bool ifNotEmpty)
        {
            if (builder.Length > 0 || !ifNotEmpty)
            {
                while (!builder.ToString().EndsWith(lineBreaks))
                {
                    builder.Append(Constants.CrLf);
                }
            }
            return builder;
        }
    }
}
