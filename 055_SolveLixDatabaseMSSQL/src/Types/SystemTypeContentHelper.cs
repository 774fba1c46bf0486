using System;

namespace SolveLix.Database.MSSQL.Types
{
    /// <summary>
    /// Represents a simple system type helper.
    /// </summary>
    public class SystemTypeContentHelper<TContent> : SystemTypeHelper<SystemTypeDescriptor<TContent>> where TContent : class
    {
        /// <summary>
        /// Creates a new instance of a system type helper.
        /// </summary>
        /// <param name="method"></param>
        public SystemTypeContentHelper(Func<SystemTypeDescriptor, TContent> method) : base(value => new SystemTypeDescriptor<TContent>(value, method.Invoke(value)))
        {
        }
    }
}
