using System;

namespace DirectoryChangeTracker.StringArgs
{
	/// <summary>
	/// An argument without a name or a value.
	/// </summary>
	[Serializable]
	public sealed class InvalidParameterException : ParameterException
	{
		public InvalidParameterException(Parameter param)
			: base($"Invalid parameter. {param}", param)
		{
		}
	}
}
