using System;

namespace SolveLix.Database.MySQL.Objects
{
    /// <summary>
    /// Constraint definition.
    /// </summary>
    public interface IConstraintSettings
    {
        /// <summary>
        /// Object is named by system.
        /// </summary>
        bool IsSystemNamed { get; }

        /// <summary>
        /// Constraint name.
        /// </summary>
        string Name { get; }
    }
}
