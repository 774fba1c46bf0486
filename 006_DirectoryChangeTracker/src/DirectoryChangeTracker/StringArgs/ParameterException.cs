/*
 * Abstract base for exceptions about one parsed argument. It keeps the offending Parameter and
 * exposes it. It also writes the Parameter into serialization data and reads it back under a
 * single key, so it survives alongside the base exception state.
 */
using System;
using System.Diagnostics;

namespace DirectoryChangeTracker.StringArgs
{
	[Serializable]
	public abstract class ParameterException : ApplicationException
	{
		private static class SerializationNames
		{
			public const string Param = "parameter";
		}

		public ParameterException(Parameter param)
			: this(string.Empty, param)
		{ }

		public ParameterException(string message, Parameter param)
			: base(message)
		{
			m_param = param;
		}

		public ParameterException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
			: base(info, context)
		{
			// The key and type must match those written in GetObjectData, or restoring the
			// exception fails.
			m_param = (Parameter)info.GetValue(SerializationNames.Param, typeof(Parameter));
		}

		public Parameter Parameter { [DebuggerStepThrough] get => m_param; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Parameter m_param;

		public override void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(SerializationNames.Param, Parameter, typeof(Parameter));
		}
	}
}
