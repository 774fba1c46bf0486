/*
 * Immutable name/value pair built from one /name:value argument. The struct's default value has a
 * null Name and a null Value, and ToString formats the pair for messages.
 */
using System;
using System.Diagnostics;

namespace DirectoryChangeTracker.StringArgs
{
	[Serializable]
	public struct Parameter
	{
		public Parameter(string name, string value)
		{
			m_name = name;
			m_value = value;
		}

		public string Name { [DebuggerStepThrough] get => m_name; }
		public string Value { [DebuggerStepThrough] get => m_value; }
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_value;

		public override string ToString()
		{
			return $"Name: {Name}, Value: {Value}";
		}
	}
}
