using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    /// <summary>
    /// A scalar property of a data object, with a column mapping, formatting, validation, audit
    /// flag, a default used in code, and its place in domain groups.
    /// </summary>
    public interface IPlainDataObjectProperty : IDataObjectProperty, IHasValidationRule, ISupportValueFormatting, ISysObject, IDbMappedObject, IDomainEntityField
    {
        /// <summary>
        /// Gets a value indicating whether [allow zero or one child side].
        /// </summary>
        bool AllowZeroOrOneChildSide { get; }

        /// <summary>
        /// Gets the code default.
        /// </summary>
        string CodeDefault { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to audit.
        /// </summary>
        bool Audit { get; set; }
    }
}
