/*
 * Wraps a custom type definition as a data type. The key comes from the custom type's Guid, while
 * name, base type key and tree definition are read from it on every access, and the serialized
 * name is "custom:" plus the code name, so code name Order gives custom:Order.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class CustomDataType : DataType, ITreeItemDataType
{
    public CustomDataType(ICustomType customType) : base(
        customType.Guid,
        default(Guid?)) =>
        Custom = customType;

    public ICustomType Custom { get; }

    public override Guid? BaseDataTypeKey => Custom.BaseDataTypeKey;

    public override string GetSerializationName(IDataTypeManager typeManager) => $"custom:{Name}";

    public override string Name => Custom.CodeName;

    ITreeItemTypeDefinition ITreeItemDataType.Definition => Custom;

    /// <summary>
    /// A struct is always a value type; otherwise the base data type, resolved with the same
    /// manager, decides, and it may check its own base in turn.
    /// </summary>
    public override bool IsValueType(IDataTypeManager? manager = null) => Custom.IsStruct ||
                                                                          HasBase && GetBaseDataType(manager)
                                                                              .IsValueType(manager);
}
