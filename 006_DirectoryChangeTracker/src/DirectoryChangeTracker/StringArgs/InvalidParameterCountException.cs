/*
 * Exception that ParameterParser throws when the number of arguments differs from the count it
 * expects. It carries a fixed message and has a constructor for restoring it from serialized data.
 */
using System;

namespace DirectoryChangeTracker.StringArgs
{
	[Serializable]
	public sealed class InvalidParameterCountException : ApplicationException
	{
		public InvalidParameterCountException()
			: base(cMessage)
		{
		}

		public InvalidParameterCountException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
			: base(info, context)
		{
		}

		private const string cMessage = "Invalid parameter count.";
	}
}
