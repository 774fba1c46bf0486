/*
 * Reads an accessor's value, or returns the fallback while it is uninitialized.
 */
namespace BusinessFramework.Contracts.Accessors;

public static class ValueAccessorExtensions
{
	public static T GetValue<T>(this IValueAccessor<T> accessor, T fallback) => accessor.IsInitialized ? accessor.Value : fallback;
}
