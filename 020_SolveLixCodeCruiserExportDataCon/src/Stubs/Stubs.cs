/*
 * Replaces a null IDataSource or IEntity with a fixed object so callers always hold a non-null
 * reference. OrStub returns its argument unchanged when it is not null, and otherwise builds a new
 * UnknownDataSource or UnknownEntity. Those two classes answer only a few members: CodeName,
 * IsSystem and IsSystemHidden, plus Entity on the data source and KeyDataTypeKey on the entity.
 * Every other member, setters included, throws NotSupportedException. Code given one of these
 * objects can read its code name or system flags, but must not touch names, keys, fields, types or
 * security.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Stubs
{
    using SolveLix.Data.Contracts;
    using SolveLix.DatatypeSystem.Contracts;
    using System;
    using System.Collections.Generic;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Contracts.Resources;
    using SolveLix.CodeCruiser.Data.Contracts.Screens;
    using SolveLix.CodeCruiser.Data.Contracts.Security;
    using SolveLix.CodeCruiser.Data.Contracts.Types;
    using SolveLix.CodeCruiser.Data.Contracts.Domain;

    public static class StubExtensions
    {
        /// <summary>
        /// Returns value itself when it is not null. Otherwise it returns a newly built
        /// UnknownDataSource, so two calls on null never share an instance.
        /// </summary>
        public static IDataSource OrStub(this IDataSource value)
        {
            return value ?? new UnknownDataSource();
        }

        /// <summary>
        /// Follows the same rule as the data source overload. A null entity becomes a new
        /// UnknownEntity on each call.
        /// </summary>
        public static IEntity OrStub(this IEntity value)
        {
            return value ?? new UnknownEntity();
        }
    }

    /// <summary>
    /// Answers CodeName, IsSystem, IsSystemHidden and Entity. Assigning Name, Description,
    /// RelativeTreePath or DisplayName throws just as reading them does.
    /// </summary>
    public class UnknownDataSource :
        IDataSource
    {
        /// <summary>
        /// The constructor is internal, so code in other assemblies can obtain an instance only
        /// through OrStub.
        /// </summary>
        internal UnknownDataSource()
        {
        }

        public TreeItemKey TreeKey => throw new NotSupportedException();

        public string Name
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public string Description
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public string GetNormalizedName(string originalName)
        {
            throw new NotSupportedException();
        }

        public string GetDefaultDisplayName()
        {
            throw new NotSupportedException();
        }

        public string TraceName => throw new NotSupportedException();

        public string RelativeTreePath
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public bool HasFolders => throw new NotSupportedException();
        public List<string> Folders => throw new NotSupportedException();
        /// <summary>
        /// IsSystem and IsSystemHidden return false instead of throwing, so code that filters on
        /// these flags can pass over this object without an exception.
        /// </summary>
        public bool IsSystem => false;
        public bool IsSystemHidden => false;
        /// <summary>
        /// CodeName is the only text member that answers, with the constant
        /// "UnknownDataSourceType".
        /// </summary>
        public string CodeName => "UnknownDataSourceType";

        public IEnumerable<IUniqueTypedMember> PropertyMembers => throw new NotSupportedException();

        public Guid Guid => throw new NotSupportedException();

        public IEntityDataType DataType => throw new NotSupportedException();

        public IEntityKeyDataType KeyDataType => throw new NotSupportedException();

        public bool IsFileContainer => throw new NotSupportedException();

        public bool HasCustomLogicOnCreate => throw new NotSupportedException();

        public bool HasCustomLogicOnUpdate => throw new NotSupportedException();

        public ResImagePackLink ResolveImagePackLink() => throw new NotSupportedException();

        public IReadOnlyList<IEntityField> GetProperties() => throw new NotSupportedException();

        public bool IsCached => throw new NotSupportedException();

        public bool HasClassicId => throw new NotSupportedException();

        public bool HasKey => throw new NotSupportedException();

        public bool HasMultiKey => throw new NotSupportedException();

        public bool HasFileLinks => throw new NotSupportedException();

        public IEntityKey Key => throw new NotSupportedException();

        public IEnumerable<IEntityField> Fields => throw new NotSupportedException();

        public Guid KeyDataTypeKey => throw new NotSupportedException();

        /// <summary>
        /// The explicit ITypeDefinition.DataType forwards to DataType, so reading the type through
        /// that interface throws as well.
        /// </summary>
        IDataType ITypeDefinition.DataType => DataType;

        public string DisplayName
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public ISecurityObject Security => throw new NotSupportedException();

        public IPermissionHolder ResolvePermissionHolder(SecurityPermission permission) => throw new NotSupportedException();

        public Guid GuidCreateAction => throw new NotSupportedException();

        public Guid GuidUpdateAction => throw new NotSupportedException();

        public Guid GuidDeleteAction => throw new NotSupportedException();

        /// <summary>
        /// Entity builds a new UnknownEntity on every read instead of throwing.
        /// source.Entity.CodeName therefore yields "UnknownEntityType", but two reads are never the
        /// same reference.
        /// </summary>
        public IEntity Entity => new UnknownEntity();

        public IEntity PrimaryEntity => throw new NotSupportedException();

        public bool HasValidation => throw new NotSupportedException();

        public IEnumerable<IDomainEntityField> GetDomainFields() => throw new NotSupportedException();

        public IDomainEntityGroup DomainGroup => throw new NotSupportedException();

        public DomainEntityType DomainType => throw new NotSupportedException();
    }

    /// <summary>
    /// Answers CodeName, IsSystem, IsSystemHidden and KeyDataTypeKey. Every other member throws
    /// NotSupportedException.
    /// </summary>
    public class UnknownEntity :
        IEntity
    {
        /// <summary>
        /// The constructor is internal, as on UnknownDataSource. Outside this assembly, instances
        /// come only from OrStub or UnknownDataSource.Entity.
        /// </summary>
        internal UnknownEntity()
        {
        }

        public TreeItemKey TreeKey => throw new NotSupportedException();

        /// <summary>
        /// Returns the constant "UnknownEntityType", which is the only text this entity reports.
        /// </summary>
        public string CodeName => "UnknownEntityType";

        public IEnumerable<IUniqueTypedMember> PropertyMembers => throw new NotSupportedException();

        public Guid Guid => throw new NotSupportedException();

        public IEntityDataType DataType => throw new NotSupportedException();

        public IEntityKeyDataType KeyDataType => throw new NotSupportedException();

        public bool IsFileContainer => throw new NotSupportedException();

        public bool HasCustomLogicOnCreate => throw new NotSupportedException();

        public bool HasCustomLogicOnUpdate => throw new NotSupportedException();

        public ResImagePackLink ResolveImagePackLink() => throw new NotSupportedException();

        public bool IsCached => throw new NotSupportedException();

        public bool HasClassicId => throw new NotSupportedException();

        public bool HasKey => throw new NotSupportedException();

        public bool HasMultiKey => throw new NotSupportedException();

        public bool HasFileLinks => throw new NotSupportedException();

        public IEntityKey Key => throw new NotSupportedException();

        public IEnumerable<IEntityField> Fields => throw new NotSupportedException();

        /// <summary>
        /// KeyDataTypeKey returns DataTypeGuids.Int, while KeyDataType, Key and HasKey all throw.
        /// Code that needs the key type of this entity must read this Guid.
        /// </summary>
        public Guid KeyDataTypeKey => DataTypeGuids.Int;

        /// <summary>
        /// Forwards to DataType, so reading the type through ITypeDefinition also throws.
        /// </summary>
        IDataType ITypeDefinition.DataType => DataType;

        public string Name
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public string GetNormalizedName(string originalName)
        {
            throw new NotSupportedException();
        }

        public string GetDefaultDisplayName()
        {
            throw new NotSupportedException();
        }

        public string DisplayName
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public string Description
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public ISecurityObject Security => throw new NotSupportedException();

        public IPermissionHolder ResolvePermissionHolder(SecurityPermission permission) => throw new NotSupportedException();

        public Guid GuidCreateAction => throw new NotSupportedException();

        public Guid GuidUpdateAction => throw new NotSupportedException();

        public Guid GuidDeleteAction => throw new NotSupportedException();

        /// <summary>
        /// IsSystem and IsSystemHidden are false here too, matching UnknownDataSource.
        /// </summary>
        public bool IsSystem => false;

        public bool IsSystemHidden => false;

        public IEnumerable<IDomainEntityField> GetDomainFields() => throw new NotSupportedException();

        public IDomainEntityGroup DomainGroup => throw new NotSupportedException();

        public DomainEntityType DomainType => throw new NotSupportedException();
    }
}
