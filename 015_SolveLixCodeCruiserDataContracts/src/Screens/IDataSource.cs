/*
 * A screen data source that is itself an entity, type definition and CUD action owner; it exposes
 * its entity, its primary entity and whether it has validation.
 */
using System.Diagnostics.CodeAnalysis;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    public interface IDataSource : ITreeItemModel, IDomainObject, IEntity, ITreeItemTypeDefinition, ITypeDefinition, ICodeObject, IDisplayedObject, ICUDActionOwner, ISecured, IDomainEntity
    {
        IEntity Entity { get; }

        IEntity PrimaryEntity { get; }

        bool HasValidation { get; }
    }
}
