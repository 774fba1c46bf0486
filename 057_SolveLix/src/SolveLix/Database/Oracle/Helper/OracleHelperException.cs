/*
 * Declares a sealed exception type derived from ApplicationException, whose four constructors each
 * hand their arguments unchanged to the matching base constructor.
 */
using System;

namespace SolveLix.Database.Oracle.Helper
{
    [Serializable]
    public sealed class OracleHelperException : ApplicationException
    {
        /// <summary>
        /// Restores an instance from serialized data, which pairs with the Serializable attribute
        /// when the exception is serialized and read back.
        /// </summary>
        public OracleHelperException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public OracleHelperException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public OracleHelperException(string message) : base(message)
        {
        }

        public OracleHelperException() : base()
        {
        }
    }
}
