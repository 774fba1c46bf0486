namespace SolveLix.Database.MySQL.Objects
{
    /// <summary>
    /// MySQL relation action type.
    /// </summary>
    public enum MySQLRelationActionType : byte
    {
        /// <summary>
        /// No action.
        /// </summary>
        NoAction = 0,

        /// <summary>
        /// Deletion cascade.
        /// </summary>
        Cascade,

        /// <summary>
        /// Relation sets to null on action.
        /// </summary>
        SetNull,

        /// <summary>
        /// Relation sets to default on action.
        /// </summary>
        SetDefault,

        /// <summary>
        /// Restrict action.
        /// </summary>
        Restrict
    }
}
