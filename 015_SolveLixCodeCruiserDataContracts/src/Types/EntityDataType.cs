using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

/// <summary>
/// Data type of an entity (data object, data query, external source), keyed by the entity's Guid
/// and named by its code name ("entity:Order").
/// </summary>
public abstract class EntityDataType<TEntity> : DataType, IEntityDataType where TEntity : IEntity
{
    protected EntityDataType(TEntity entity) : base(entity.Guid) => Entity = entity;

    public TEntity Entity { get; }

    IEntity IEntityDataType.Entity => Entity;

    ITreeItemTypeDefinition ITreeItemDataType.Definition => Entity;

    public override string Name => Entity.CodeName;

    public override string GetSerializationName(IDataTypeManager typeManager) => DataTypeSerializationNames.EntityPrefix + Name;
}
