using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

/// <summary>
/// Data type of an entity's key, keyed by the entity's KeyDataTypeKey ("entityKey:Order"). A
/// single-field key stands for the field's type in code; a composite key for the type
/// "{CodeName}Key".
/// </summary>
public abstract class EntityKeyDataType<TEntity> : DataType, IEntityKeyDataType where TEntity : IEntity
{
    protected EntityKeyDataType(TEntity entity) : base(entity.KeyDataTypeKey) => Entity = entity;

    public TEntity Entity { get; }

    IEntity IEntityKeyDataType.Entity => Entity;

    public override string Name => Entity.CodeName;

    public override string GetSerializationName(IDataTypeManager typeManager) => DataTypeSerializationNames.EntityKeyPrefix + Name;

    public override string GetCodeName(IDataTypeManager manager) => SingleKeyField is { } field
        ? manager.GetDataTypeDescriptor(field.GetDataType(manager)).GetCodeName()
        : Entity.CodeName + "Key";

    public override bool IsValueType(IDataTypeManager manager = null) => SingleKeyField is { } field
        ? manager.GetDataTypeDescriptor(field.GetDataType(manager)).Type.IsValueType(manager)
        : base.IsValueType(manager);

    private IEntityField SingleKeyField => Entity.HasKey && !Entity.HasMultiKey ? Entity.Key.Fields.First() : null;
}
