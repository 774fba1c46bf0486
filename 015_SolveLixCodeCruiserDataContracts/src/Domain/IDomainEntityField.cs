/*
 * Domain view of an entity field: its domain group, its field role and whether it is hidden on
 * screens.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    public interface IDomainEntityField : IEntityField
    {
        IDomainFieldGroup DomainGroup { get; }

        DomainFieldType DomainType { get; }

        bool DomainHiddenOnScreen { get; }
    }
}
