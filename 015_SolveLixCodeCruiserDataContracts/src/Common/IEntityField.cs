/*
 * A field of an entity that brings together the tree model, display, security, typed-member and
 * validation contracts, and reports its field kind.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface IEntityField : ITreeItemModel, IDisplayedObject, ISecured, IUniqueTypedMember, IHasValidationRule
    {
        EntityFieldType FieldType { get; }
    }
}
