/*
 * A sealed, serializable exception type derived from ApplicationException, whose four constructors
 * only forward their arguments to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace SolveLix.Database.PostgreSQL.Helper
{
    [Serializable]
    public sealed class PostgreSQLHelperException : ApplicationException
    {
        /// <summary>
        /// Lets serialization rebuild the exception from stored data; the class adds no fields, so
        /// the base restores everything.
        /// </summary>
        public PostgreSQLHelperException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public PostgreSQLHelperException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public PostgreSQLHelperException(string message) : base(message)
        {
        }

        public PostgreSQLHelperException()
        {
        }
    }
}
