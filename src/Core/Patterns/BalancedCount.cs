namespace Core.Patterns
{
	/// <summary>
	/// A calculated value which holds the total count of how many times <see cref="Increment"/> was performed.
	/// </summary>
	/// <remarks>
	/// This class is useful for cases where the number of calls to <see cref="Increment"/> needs to be matched with a balanced number of calls to <see cref="Decrement"/>.
	/// </remarks>
	public class BalancedCount
	{
		/// <summary>
		/// Changes the count value based on <paramref name="increment"/>; if true, <see cref="Increment"/> is called, otherwise <see cref="Decrement"/> is performed.
		/// </summary>
		/// <param name="increment">Indicates whether <see cref="Increment"/> should be called or not.</param>
		public uint Change(bool increment) => increment ? Increment() : Decrement();

		/// <summary>
		/// The current count.
		/// </summary>
		private long _count;

		/// <summary>
		/// Gets the total count of how many times <see cref="Change(bool)"/> was performed.
		/// </summary>
		public uint Count => (uint)Interlocked.Read(ref _count);

		/// <summary>
		/// Decrements the count by one.
		/// </summary>
		public uint Decrement()
		{
			// The decrement is applied first. If it went below zero it is undone, so the stored
			// count is back at 0 before the exception is thrown.
			long result = Interlocked.Decrement(ref _count);

			if (result < 0)
			{
				Increment();
				throw new InvalidOperationException("Decremented below 0. There is a mismatched number of Increment/Decrement calls.");
			}
			else
			{
				return (uint)result;
			}
		}

		/// <summary>
		/// Increments the count by 1.
		/// </summary>
		public uint Increment()
		{
			long result = Interlocked.Increment(ref _count);

			// The count is held below uint.MaxValue, so the cast to uint in Count never wraps.
			// Reaching the limit is undone before the exception is thrown.
			if (result == uint.MaxValue)
			{
				Decrement();
				throw new InvalidOperationException("Count cannot exceed uint.MaxValue.");
			}
			else
			{
				return (uint)result;
			}
		}

		/// <summary>
		/// Gets an indication if the count is zero.
		/// </summary>
		public bool IsZero => Count == 0;

		/// <summary>
		/// Gets the count as a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString() => Count.ToString();
	}
}
