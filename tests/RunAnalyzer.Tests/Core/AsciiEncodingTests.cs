/*
 * Checks the shared AsciiEncoding instance: the CR LF CR LF constant's bytes, a round trip of text
 * with a non-ASCII character, and empty input of every kind giving empty output.
 */
using Core;
using Core.Patterns;
using Core.Text;

namespace RunAnalyzer.Tests.CoreTests
{
    public class AsciiEncodingTests
    {
        [Fact]
        public void EncodesByteForByteAndEmptyInputGivesEmptyOutput()
        {
            var ascii = Singleton<AsciiEncoding>.Instance;
            Assert.Equal(new byte[] { 13, 10, 13, 10 }, Constants.DoubleCrLfBytes);
            // é lies above the 7-bit range, yet it comes back unchanged from the round trip.
            Assert.Equal("a\u00e9", ascii.GetString(ascii.GetBytes("a\u00e9")));

            Assert.Empty(ascii.GetBytes(""));
            Assert.Empty(ascii.GetBytes(new char[0]));
            Assert.Empty(ascii.GetChars(new byte[0]));
            Assert.Equal("", ascii.GetString(new byte[0]));
        }
    }
}
