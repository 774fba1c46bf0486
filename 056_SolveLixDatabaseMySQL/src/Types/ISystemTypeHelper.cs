using System.Collections.Generic;

namespace SolveLix.Database.MySQL.Types
{
    /// <summary>
    /// System type helper interface.
    /// </summary>
    public interface ISystemTypeHelper
    {
        /// <summary>
        /// Add descriptor.
        /// </summary>
        void AddDescriptor(SystemTypeDescriptor descriptor, List<string> names);
    }
}
