/*
 * Exposes an internal ValueAccessor through the public read-only interface. Each explicit member
 * forwards to the wrapped accessor, so reading Value before initialization still throws.
 */
namespace BusinessFramework.Contracts.Accessors;

internal sealed class WrapperValueAccessor<T> : IValueAccessor<T>
{
	private ValueAccessor<T> _accessor;

	public WrapperValueAccessor(ValueAccessor<T> accessor) => _accessor = accessor;

	bool IValueAccessor<T>.IsInitialized => _accessor.IsInitialized;

	T IValueAccessor<T>.Value => _accessor.Value;

	string IValueAccessor<T>.ValueKey => _accessor.ValueKey;
}
