namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// Stored as a byte; None is the zero value.
    /// </summary>
    public enum PermissionType : byte
    {
        None = 0,

        System,

        Global,

        Create,

        Read,

        Update,

        Delete,

        Execute,

        /// <summary>
        /// Defined by the solution at run time; generated code refers to it by its constant name.
        /// </summary>
        Dynamic
    }
}
