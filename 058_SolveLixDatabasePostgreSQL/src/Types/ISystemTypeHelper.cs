using System.Collections.Generic;

namespace SolveLix.Database.PostgreSQL.Types
{
    /// <summary>
    /// Receives the declared system types with their names and aliases.
    /// </summary>
    public interface ISystemTypeHelper
    {
        void AddDescriptor(SystemTypeDescriptor descriptor, List<string> names);
    }
}
