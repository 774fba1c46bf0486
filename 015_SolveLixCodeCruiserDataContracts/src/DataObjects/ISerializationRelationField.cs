/*
 * A settable parent and child field pair, generic over any named-object field type.
 */
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public interface ISerializationRelationField<TField> where TField : INamedObject
    {
        TField ChildField { get; set; }

        TField ParentField { get; set; }
    }
}
