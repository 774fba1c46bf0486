using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

/// <summary>
/// Data type of an enumeration of the module ("enum:Status"); its values are constants of the
/// enumeration's base type.
/// </summary>
public sealed class EnumDataType : DataType
{
    public EnumDataType(IEnumType enumType) : base(
        enumType.Guid,
        enumType.BaseDataTypeKey) =>
        Enum = enumType;

    public IEnumType Enum { get; }

    public override string Name => Enum.CodeName;

    public override string GetSerializationName(IDataTypeManager typeManager) => DataTypeSerializationNames.EnumPrefix + Name;
}
