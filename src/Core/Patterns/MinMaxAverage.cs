using System.Collections.Generic;
using Core.Extensions;

namespace Core.Patterns
{
	public class MinMaxAverage : MinMaxCalculator
	{
		/// <summary>
		/// The extreme starting values make any first value lower than the minimum and higher than
		/// the maximum.
		/// </summary>
		public MinMaxAverage(double initialMin = double.MaxValue, double initialMax = double.MinValue)
			: base(initialMin, initialMax)
		{
		}

		/// <summary>
		/// Every value is kept for Average, so memory grows with the number of values added. Min
		/// and max are then handled by the base class.
		/// </summary>
		public override AddDisposition Add(double value)
		{
			Values.Add(value);
			return base.Add(value);
		}

		/// <summary>
		/// Gets the average of the added values.
		/// </summary>
		/// <remarks>
		/// Calculation is done on each call; do not call excessively.
		/// </remarks>
		public double Average
		{
			get
			{
				double result = 0;

				// This is a running mean: each value moves the result by (value - mean) / n, which
				// avoids a large sum. For example, 2, 4, 9 gives 2, then 3, then 5. When IsValid
				// is false, the result is 0.
				if (IsValid)
				{
					// ReSharper disable once AccessToModifiedClosure
					Values.Enum((value, index) => result += (value - result) / (index + 1));
				}

				return result;
			}
		}

		private List<double> Values { get; } = new List<double>();
	}
}
