/*
 * Wraps another exception, copying its message and keeping it as InnerException. GetRealException
 * strips any depth of such wrappers to recover the exception underneath.
 */
using System;
using System.Runtime.Serialization;

namespace BusinessFramework.Contracts.Utils.Processing
{
	[Serializable]
	public sealed class CallStackSaverException : ApplicationException
	{
		public static Exception GetRealException(Exception ex)
		{
			// Unwraps nested wrappers one at a time. Returns the first non-wrapper, or null if a
			// wrapper has no inner exception.
			while (true)
			{
				CallStackSaverException callStackSaveEx = ex as CallStackSaverException;
				if (callStackSaveEx == null)
				{
					return ex;
				}
				ex = callStackSaveEx.InnerException;
			}
		}

		public CallStackSaverException(Exception exception) : base(exception.Message, exception)
		{
		}

		public CallStackSaverException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public Exception GetRealException()
		{
			return GetRealException(this);
		}
	}
}
