/*
 * Checks MinMaxAverage, which tracks the minimum, maximum and mean of added values and returns
 * flags telling whether each Add set a new extreme. Also checks Errors, which collects messages
 * and exceptions, raises Added for each one and lists them newest first unless ReverseOrder is
 * off.
 */
using Core.Collections;
using Core.Exceptions;
using Core.Patterns;

namespace RunAnalyzer.Tests.CoreTests
{
    public class PatternsTests
    {
        [Fact]
        public void MinMaxAverageReportsNewExtremes()
        {
            var mma = new MinMaxAverage();
            Assert.False(mma.IsValid);
            Assert.Equal(0, mma.Average);

            var both = MinMaxCalculator.AddDisposition.NewMinimum | MinMaxCalculator.AddDisposition.NewMaximum;
            // The first value is both the new minimum and the new maximum.
            Assert.Equal(both, mma.Add(2));
            Assert.Equal(MinMaxCalculator.AddDisposition.NewMaximum, mma.Add(9));
            Assert.False(mma.Add(4).HasFlag(MinMaxCalculator.AddDisposition.NewMinimum));
            Assert.Equal(MinMaxCalculator.AddDisposition.NewMinimum, mma.Add(1));

            Assert.True(mma.IsValid);
            Assert.Equal(1, mma.Min);
            Assert.Equal(9, mma.Max);
            // (2 + 9 + 4 + 1) / 4 = 4.
            Assert.Equal(4, mma.Average, 10);
        }

        [Fact]
        public void ErrorsKeepOrderAndAppMessages()
        {
            var errors = new Errors();
            var added = new List<string?>();
            errors.Added += (message, ex) => added.Add(message);
            // With no entries ToString returns null, not an empty string.
            Assert.Null(errors.ToString());

            var failure = new InvalidOperationException("third");
            errors.Add("first");
            errors.Add("ignored", new AppException("app"));
            errors.Add(failure);

            var stored = new List<(string, Exception?)>();
            errors.Enum((message, ex) => stored.Add((message, ex)));
            // An AppException's own message replaces the message passed with it, and it is stored
            // without the exception; other exceptions keep their message and the exception object.
            Assert.Equal(new (string, Exception?)[] { ("third", failure), ("app", null), ("first", null) }, stored);
            // Entries are joined with a blank line between them.
            Assert.Equal("third\r\n\r\napp\r\n\r\nfirst", errors.ToString());
            // Added sees each message as it was passed, in call order.
            Assert.Equal(new[] { "first", "ignored", "third" }, added);

            var inOrder = new Errors { ReverseOrder = false };
            inOrder.Add("first");
            inOrder.Add("second");
            Assert.Equal("first\r\n\r\nsecond", inOrder.ToString());
            inOrder.Clear();
            Assert.False(inOrder.HasErrors);
        }
    }
}
