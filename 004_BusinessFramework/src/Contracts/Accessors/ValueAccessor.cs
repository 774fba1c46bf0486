/*
 * Holds one scoped value, which is set through Initialize and read through internal members.
 * Reading Value before a successful Initialize throws.
 */
using VelveLia.Extensions.DependencyInjection;

using System;

namespace BusinessFramework.Contracts.Accessors;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class ValueAccessor<T>
{
	private T _value;

	internal string ValueKey { get; private set; }

	internal bool IsInitialized { get; private set; }

	internal T Value
	{
		get
		{
			if (!IsInitialized)
			{
				throw new InvalidOperationException($"Trying to get value of {typeof(T)} from non initialized accessor");
			}

			T value = _value;

			if (value == null)
			{
				throw new InvalidOperationException($"Trying to get value of {typeof(T)} from empty accessor");
			}

			return value;
		}
	}

	/// <summary>
	/// A null value is rejected with false and leaves any earlier value and key in place. A later
	/// non-null call overwrites both, so the accessor can be re-initialized.
	/// </summary>
	public bool Initialize(T value, string key = null)
	{
		if (value == null)
		{
			return false;
		}

		ValueKey = key;
		_value = value;
		IsInitialized = true;

		return true;
	}
}
