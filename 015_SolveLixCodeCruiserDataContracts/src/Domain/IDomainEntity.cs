/*
 * Domain view of an entity: its domain fields, its domain group and its domain type.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Domain
{
    public interface IDomainEntity
    {
        IEnumerable<IDomainEntityField> GetDomainFields();

        IDomainEntityGroup DomainGroup { get; }

        DomainEntityType DomainType { get; }
    }
}
