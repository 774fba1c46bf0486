/*
 * Defines a sealed, serializable exception type derived from ApplicationException, whose
 * constructors hand their arguments straight to the base class.
 */
using System;

namespace SolveLix.Database.MySQL.Helper
{
    [Serializable()]
    public sealed class MySQLHelperException : System.ApplicationException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data, as runtime deserialization of a
        /// Serializable type requires.
        /// </summary>
        public MySQLHelperException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public MySQLHelperException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public MySQLHelperException(string message) : base(message)
        {

        }

        public MySQLHelperException()
        {

        }
    }
}
