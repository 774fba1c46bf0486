/*
 * An entity that also returns its properties as an ordered, read-only list of entity fields.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface IDomainObject : IEntity
    {
        IReadOnlyList<IEntityField> GetProperties();
    }
}
