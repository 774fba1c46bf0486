namespace SolveLix.Database.MySQL.Types
{
    /// <summary>
    /// System type descriptor interface.
    /// </summary>
    public interface ISystemTypeDescriptor
    {
        /// <summary>
        /// Gets the base type of current system type.
        /// </summary>
        NativeTypes BaseType { get; }

        /// <summary>
        /// Gets the val of <see cref="SystemTypeConfigurations"/> enum.
        /// </summary>
        SystemTypeConfigurations Config { get; }

        /// <summary>
        /// Gets the value which indicates whether the current
        /// database data type has length.
        /// </summary>
        bool HasLength { get; }

        /// <summary>
        /// Gets the value which indicates whether the current
        /// database data type has precision.
        /// </summary>
        bool HasPrecision { get; }

        /// <summary>
        /// Gets the value which indicates whether the current
        /// database data type has scale.
        /// </summary>
        bool HasScale { get; }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// Gets the wetting for field sql type script.
        /// </summary>
        string ScriptName { get; }

        /// <summary>
        /// The members from here on are plain booleans alongside Config; nothing in this interface
        /// links them to the matching SystemTypeConfigurations flags.
        /// </summary>
        bool HasCollation { get; }

        /// <remarks>
        /// ntext(MS SQL), image(MS SQL), text(MS SQL)
        /// xml(MS SQL) hierarchyid (MS SQL), spatialgeography (MS SQL)
        /// spatialgeometry (MS SQL), datetimeoffset (MS SQL), json (PostgreSQL)
        /// </remarks>
        bool IsLOB { get; }

        /// <remarks>
        /// varbinary(max)(MS SQL),
        /// varchar(max)(MS SQL),
        /// nvarchar(max)(MS SQL)
        /// </remarks>
        bool IsLOBWithMax { get; }

        /// <summary>
        /// Computed and system fields only can be.
        /// </summary>
        /// <remarks>
        /// timestamp, rowversion (MSSQL)
        /// </remarks>
        bool IsVirtual { get; }

        /// <summary>
        /// Derived data type.
        /// Specific for MSSQL.
        /// </summary>
        bool IsDerived { get; }
    }
}
