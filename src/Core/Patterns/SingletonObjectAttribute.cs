namespace Core.Patterns
{
	/// <summary>
	/// Marks a class whose single instance is held by <see cref="Singleton{TEntity}"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SingletonObjectAttribute : Attribute
	{
	}
}
