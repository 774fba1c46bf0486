using System;

namespace BusinessFramework.Contracts.Utils
{
	/// <summary>
	/// Computes the value on first read through the factory and keeps it until Clear.
	/// </summary>
	public sealed class ThreadSafeObjectHolder<T>
	{
		private readonly Func<T> _factory;
		private readonly object _sync = new object();
		private bool _hasValue;
		private T _value;

		public ThreadSafeObjectHolder(Func<T> factory)
		{
			_factory = factory ?? throw new ArgumentNullException(nameof(factory));
		}

		public T Value
		{
			get
			{
				lock (_sync)
				{
					if (!_hasValue)
					{
						_value = _factory();
						_hasValue = true;
					}
					return _value;
				}
			}
		}

		public void Clear()
		{
			lock (_sync)
			{
				_hasValue = false;
				_value = default;
			}
		}
	}
}
