using System;

namespace Core.Patterns
{
    /// <summary>
    /// An inclusive range between a minimum and a maximum value.
    /// </summary>
    public class Range<T> where T : IComparable<T>
    {
        public Range( T minValue, T maxValue )
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MaxValue { get; }

        public T MinValue { get; }
    }
}
