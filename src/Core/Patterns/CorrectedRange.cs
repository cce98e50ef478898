/*
 * Keeps a value forced inside the bounds passed to the Range base: input below the minimum becomes
 * the minimum and input above the maximum becomes the maximum.
 */
using System;

namespace Core.Patterns
{
    public class CorrectedRange<T> : Range<T> where T : IComparable<T>
    {
        public T Value { get; } 

        public CorrectedRange( T minValue, T maxValue, T value ) : base( minValue, maxValue )
        {
            // For example, bounds 0 and 10 with value 15 give Value 10, and value -3 gives 0; the
            // bounds themselves are kept unchanged.
            if ( value.CompareTo( MinValue ) < 0 )
            {
                Value = MinValue;
            }
            else
            if ( value.CompareTo( MaxValue ) > 0 )
            {
                Value = MaxValue;
            }
            else
            {
                Value = value;
            }
        }

        public CorrectedRange(CorrectedRange<T> source) : this( source.MinValue, source.MaxValue, source.Value ) {  }

        public override string ToString() { return Value.ToString(); }
    }
}
