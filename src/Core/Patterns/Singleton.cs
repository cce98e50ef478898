namespace Core.Patterns
{
	/// <summary>
	/// Holds the single instance of <typeparamref name="TEntity"/>, built on first use through its
	/// parameterless constructor, which may be private.
	/// </summary>
	public static class Singleton<TEntity> where TEntity : class
	{
		public static TEntity Instance { get; } = (TEntity)Activator.CreateInstance(typeof(TEntity), nonPublic: true);
	}
}
