using System;
using System.Text;
using Core.Patterns;
using Attribute = System.Attribute;

namespace Core.Text
{
    /// <summary>
    /// Singleton object dedicated to encoding objects with the Ascii character set.
    /// </summary>
    [SingletonObject]
    public class AsciiEncoding : Encoding
	{
		/// <summary>
		/// Base character set encoder decoder instance, <see cref="Encoding.ASCII"/>.
		/// </summary>
		private static readonly Encoding _base = ASCII;

		/// <summary>
		/// Initializes a new instance of the <see cref="AsciiEncoding"/> class.
		/// </summary>
		private AsciiEncoding()
			: base()
		{
		}

		/// <summary>
		/// Gets the short display name the current encoding.
		/// </summary>
		public override string BodyName => _base.BodyName;

		/// <summary>
		/// Gets the line character code of the current encoding for Windows.
		/// </summary>
		public override int CodePage => _base.CodePage;

		/// <summary>
		/// Gets the display name of the current encoding.
		/// </summary>
		public override string EncodingName => _base.EncodingName;

		/// <summary>
		/// Gets a name for the current encoding that can be used with mail agent body tags.
		/// </summary>
		public override string HeaderName => _base.HeaderName;

		/// <summary>
		/// Gets a name for the current encoding that can be used with mail agent body tags.
		/// </summary>
		public override string WebName => _base.WebName;

		/// <summary>
		/// Gets the Windows operating system code page that most closely corresponds to the current encoding.
		/// </summary>
		public override int WindowsCodePage => _base.WindowsCodePage;

		/// <summary>
		/// Returns the byte count of the specified character array.
		/// </summary>
		/// <param name="chars">An array of characters.</param>
		/// <param name="index">The index to start at when reading the character array.</param>
		/// <param name="count">The number of characters to read from the character array.</param>
		/// <returns></returns>
		public override int GetByteCount(char[] chars, int index, int count)
		{
			// Every character maps to exactly one byte, so the byte count equals the character
			// count.
			if (index < 0 || count < 0 || (index + count) > chars.Length)
				throw new ArgumentOutOfRangeException();

			return count;
		}

		/// <summary>
		/// Converts the specified character array to a byte array.
		/// </summary>
		/// <param name="chars">The character array to convert.</param>
		/// <param name="index">The starting index in character array.</param>
		/// <param name="count">The number of characters to convert.</param>
		/// <param name="bytes">The character array to store the conversion in.</param>
		/// <param name="byteIndex">The index in the byte array to start storing the conversion.</param>
		/// <returns></returns>
		public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
		{
			// An index at the end of its array is accepted, so empty input encodes to no bytes.
			if (byteIndex < 0 || charCount < 0 || charIndex < 0 || byteIndex > bytes.Length || charCount > (chars.Length - charIndex) || charIndex > chars.Length)
				throw new ArgumentOutOfRangeException();

			// This separate ArgumentException covers a destination with too little room after
			// byteIndex.
			if (bytes.Length < byteIndex + charCount)
				throw new ArgumentException();

			// The cast keeps only the low 8 bits, and characters above 127 are not substituted.
			// For example, U+00E9 becomes 0xE9 and U+0141 becomes 0x41.
			for (int i = 0; i < charCount; i++)
				bytes[i + byteIndex] = unchecked((byte)chars[i + charIndex]);

			return charCount;
		}

		/// <summary>
		/// Returns the character count of the specified byte array.
		/// </summary>
		/// <param name="bytes">A byte array.</param>
		/// <param name="index">The index to start at when reading the byte array.</param>
		/// <param name="count">The number of bytes to read from the byte array.</param>
		/// <returns></returns>
		public override int GetCharCount(byte[] bytes, int index, int count)
		{
			if (index < 0 || count < 0 || (index + count) > bytes.Length)
				throw new ArgumentOutOfRangeException();

			return count;
		}

		/// <summary>
		/// Converts the specified byte array to a character array.
		/// </summary>
		/// <param name="bytes">The byte array to convert.</param>
		/// <param name="byteIndex">The starting index in byte array.</param>
		/// <param name="byteCount">The number of bytes to convert.</param>
		/// <param name="chars">The character array to store the conversion in.</param>
		/// <param name="charIndex">The index in the character array to start storing the conversion.</param>
		/// <returns></returns>
		public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
		{
			if (byteIndex < 0 || byteCount < 0 || charIndex < 0 || byteIndex > bytes.Length || byteCount > (bytes.Length - byteIndex) || charIndex > chars.Length)
				throw new ArgumentOutOfRangeException();

			if (chars.Length < charIndex + byteCount)
				throw new ArgumentException();

			// Each byte is widened directly, so 0x80–0xFF become U+0080–U+00FF rather than a
			// replacement character.
			for (int i = 0; i < byteCount; i++)
				chars[i + charIndex] = unchecked((char)bytes[i + byteIndex]);

			return byteCount;
		}

		/// <summary>
		/// Returns the maximum number of bytes produced by encoding the specified number of characters.
		/// </summary>
		/// <param name="charCount">The number of characters to be encoded.</param>
		/// <returns></returns>
		public override int GetMaxByteCount(int charCount)
		{
			// Encoding is one-to-one, so the maximum equals the input count.
			if (charCount < 0)
				throw new ArgumentOutOfRangeException();

			return charCount;
		}

		/// <summary>
		/// Returns the maximum number of characters produced by decoding the specified number of bytes.
		/// </summary>
		/// <param name="byteCount">The number of bytes to be decoded.</param>
		/// <returns></returns>
		public override int GetMaxCharCount(int byteCount)
		{
			if (byteCount < 0)
				throw new ArgumentOutOfRangeException();

			return byteCount;
		}

		/// <summary>
		/// Performs the opposite of <see cref="GetBytes(string)"/>; converting fully the specified byte array into text.
		/// </summary>
		/// <param name="bytes">An array of bytes to decode.</param>
		/// <returns></returns>
		public override string GetString(byte[] bytes) => GetString(bytes, 0, bytes.Length, 0);

		/// <summary>
		/// Performs the opposite of <see cref="GetBytes(string)"/>; converting the specified byte array into text.
		/// </summary>
		/// <param name="bytes">An array of bytes to decode.</param>
		/// <param name="start">The first byte to start reading at.</param>
		/// <param name="count">The number of bytes to include.</param>
		/// <param name="cacheBufferLength">The length of the character buffer used for appending and clearing in intervals so memory is not exhausted too quickly. Use 0 to use default value.</param>
		/// <returns></returns>
		public string GetString(byte[] bytes, int start, int count, int cacheBufferLength)
		{
			var length = bytes.Length;

			// An empty array or a count below 1 returns an empty string.
			if (length < 1 || count < 1)
				return String.Empty;

			// The default chunk is 1024 characters. It is capped at the array length, so short
			// input never allocates a larger buffer.
			if (cacheBufferLength < 1)
				cacheBufferLength = 1024;

			if (cacheBufferLength > length)
				cacheBufferLength = length;

			var result = new StringBuilder(length);
			var cache = new char[cacheBufferLength];
			// This is the exclusive end index, start + count. A range past the end of bytes throws
			// from the array access inside the loop.
			var end = count + start;
			var cacheIndex = 0;

			for (int i = start; i < end; i++)
			{
				if (cacheIndex < cacheBufferLength)
				{
					cache[cacheIndex++] = (char)bytes[i];
				}
				else
				{
					// When the buffer is full it is flushed, and i is stepped back so the current
					// byte is stored on the next pass instead of being lost. With a 1024-character
					// buffer, byte 1024 starts the second chunk.
					result.Append(cache, 0, cacheIndex);
					cacheIndex = 0;
					i--;
				}
			}

			if (cacheIndex > 0)
				result.Append(cache, 0, cacheIndex);

			return result.ToString();
		}

		/// <summary>
		/// Determines if the encoding name string is ASCII.
		/// </summary>
		/// <param name="encodingName">Name of the encoding.</param>
		/// <returns></returns>
		public static bool IsEncodingAscii(string? encodingName)
		{
			// Null counts as ASCII. Any name ending in "ASCII", ignoring case, matches; for
			// example "us-ascii" does.
			return encodingName == null || encodingName.EndsWith("ASCII", StringComparison.OrdinalIgnoreCase);
		}
	}
}
