/*
 * A sealed exception type for the SQL Server helper, whose four constructors each pass their
 * arguments unchanged to ApplicationException.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Dynamic;
using System.Linq;
using System.Collections.Concurrent;
using SolveLix.Database.MSSQL.Helper;

namespace SolveLix.Database.MSSQL.Helper
{
	/// <summary>
	/// Works with the SerializationInfo constructor so the exception can be serialized and rebuilt.
	/// </summary>
	[Serializable]
	public sealed class SQLServerHelperException : ApplicationException
	{
		// constructor to recostruct from a stream
		public SQLServerHelperException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Keeps the underlying error as InnerException.
		/// </summary>
		public SQLServerHelperException(string message, Exception innerException) : base(message, innerException) { }
		public SQLServerHelperException(string message) : base(message) { }
		public SQLServerHelperException() : base() { }
	}
}
