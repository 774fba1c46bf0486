using System;

namespace DirectoryChangeTracker.StringArgs
{
	/// <summary>
	/// An argument that <see cref="InputParametersBase"/> does not accept.
	/// </summary>
	[Serializable]
	public sealed class UnknownParameterException : ParameterException
	{
		public UnknownParameterException(Parameter param)
			: base($"Unknown parameter. {param}", param)
		{
		}
	}
}
