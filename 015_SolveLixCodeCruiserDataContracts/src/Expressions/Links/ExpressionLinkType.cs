namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
    /// <summary>
    /// What type of link is this.
    /// </summary>
    public enum ExpressionLinkType
    {
        /// <summary>
        /// Default value of the enum, so an unset link type reads as None rather than as any real
        /// kind of reference.
        /// </summary>
        None,
        /// <summary>
        /// The value will be placed in the at the present location.  This does touch on string injection.  Used for
        /// things like row numbers and other special cases.
        /// </summary>
        AsIs,
        /// <summary>
        /// Field is referenced by name
        /// </summary>
        Field,
        /// <summary>
        /// Parameter is referenced. 
        /// </summary>
        Parameter,
        /// <summary>
        /// Permissions that can be filled in by the user. 
        /// </summary>
        Permissions,
        /// <summary>
        /// Element found within the global context.   global.{PROP}
        /// 
        /// for settinging this will also be a prefix to the value.
        /// </summary>
        GlobalContextProperty,
    }
}
