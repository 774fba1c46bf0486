using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    /// <summary>
    /// Typed entity view; TField is covariant, so a derived field type can be read through this
    /// base type.
    /// </summary>
    public interface IEntity<out TField> : IEntity where TField : IEntityField
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        IEntityKey<TField> Key { get; }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <returns></returns>
        IEnumerable<TField> GetFields();
    }

    /// <summary>
    /// Base contract for any entity: its key, fields, type definitions, caching and file-handling
    /// flags, security and domain grouping, gathered from many interfaces.
    /// </summary>
    public interface IEntity : ITreeItemTypeDefinition, ITypeDefinition, INamedObject, IDisplayedObject, ICUDActionOwner, ISecured, ISystem, IDomainEntity
    {
        /// <summary>
        /// Determines whether this instance is cached.
        /// </summary>
        bool IsCached { get; }

        /// <summary>
        /// Has classic ID
        /// </summary>
        bool HasClassicId { get; }

        /// <summary>
        /// Has key
        /// </summary>
        bool HasKey { get; }

        /// <summary>
        /// Has multi key
        /// </summary>
        bool HasMultiKey { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has file links.
        /// </summary>
        bool HasFileLinks { get; }

        /// <summary>
        /// Gets the key
        /// </summary>
        IEntityKey Key { get; }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        IEnumerable<IEntityField> Fields { get; }

        /// <summary>
        /// Gets the key data type key.
        /// </summary>
        /// <value>
        /// The key data type key.
        /// </value>
        Guid KeyDataTypeKey { get; }

        /// <summary>
        /// Data type that represents the whole entity.
        /// </summary>
        IEntityDataType DataType { get; }

        /// <summary>
        /// Data type that represents the entity's key; the Guid that points to it is
        /// KeyDataTypeKey.
        /// </summary>
        IEntityKeyDataType KeyDataType { get; }
        
        /// <summary>
        /// Tells whether this entity stores files, as opposed to HasFileLinks, which tells whether
        /// it points to them.
        /// </summary>
        bool IsFileContainer { get; }
        
        /// <summary>
        /// These two flags tell whether create and update run custom logic instead of the plain CUD
        /// behavior alone.
        /// </summary>
        bool HasCustomLogicOnCreate { get; }
        
        bool HasCustomLogicOnUpdate { get; }

        /// <summary>
        /// Finds the image pack this entity uses.
        /// </summary>
        ResImagePackLink ResolveImagePackLink();
    }
}
