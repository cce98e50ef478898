namespace Core.Patterns
{
	/// <summary>
	/// Tracks the lowest and highest of the values added.
	/// </summary>
	public class MinMaxCalculator
	{
		[Flags]
		public enum AddDisposition
		{
			None = 0,
			NewMinimum = 1,
			NewMaximum = 2
		}

		public MinMaxCalculator(double initialMin, double initialMax)
		{
			Min = initialMin;
			Max = initialMax;
		}

		/// <summary>
		/// Reports which extremes the value replaced; the first value replaces both initial ones.
		/// </summary>
		public virtual AddDisposition Add(double value)
		{
			var result = AddDisposition.None;

			if (value < Min)
			{
				Min = value;
				result |= AddDisposition.NewMinimum;
			}

			if (value > Max)
			{
				Max = value;
				result |= AddDisposition.NewMaximum;
			}

			IsValid = true;
			return result;
		}

		/// <summary>
		/// False until a value has been added.
		/// </summary>
		public bool IsValid { get; private set; }

		public double Max { get; private set; }

		public double Min { get; private set; }
	}
}
