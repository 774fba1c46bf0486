using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.DatatypeSystem.Contracts
{
    /// <summary>
    /// Bit flags; classes combine with |. Entity and EntityKey categories are unions of their
    /// per-source bits.
    /// </summary>
    [Flags]
    public enum DataTypeClasses
    {
        None = 0,
        Primitive = 1,
        PrimitiveNullable = 2,
        Object = 4,
        /// <summary>
        /// Binary literal for 1&lt;&lt;8 = 0x100. The groups are spaced for readability, not for
        /// bit positions.
        /// </summary>
        DataObject = 0b_0000_000001_0000_0000,
        DataQuery = 0b_0000_000010_0000_0000,
        ExternalSourceDataObject = 0b_0000_000100_0000_0000,
        /// <summary>
        /// 0x100 | 0x200 | 0x400 = 0x700.
        /// </summary>
        Entity = DataObject | DataQuery | ExternalSourceDataObject,
        FileData = 0x1000,
        FileLink = 0x2000,
        Enum = 0x4000,
        EnumNullable = 0x8000,

        /// <summary>
        /// This is 1&lt;&lt;16 = 0x10000.
        /// </summary>
        DataObjectKey = 0b_0000_000001_0000_0000_0000_0000,
        DataQueryKey = 0b_0000_000010_0000_0000_0000_0000,
        ExternalSourceDataObjectKey = 0b_0000_000010_0000_0000_0000_0000_0000_0000,
        EntityKey = DataObjectKey | DataQueryKey | ExternalSourceDataObjectKey,

        DataObjectKeyNullable = 0b_0000_000100_0000_0000_0000_0000,
        DataQueryKeyNullable = 0b_0000_001000_0000_0000_0000_0000,
        ExternalSourceDataObjectKeyNullable = 0b_0000_000100_0000_0000_0000_0000_0000_0000,
        EntityKeyNullable = DataObjectKeyNullable | DataQueryKeyNullable | ExternalSourceDataObjectKeyNullable,
        Custom = 0x100000,
        CustomNullable = 0x200000,
        Void = 0x400000,
        Advanced = 0x800000,
        Report = 0x1000000,
        /// <summary>
        /// Union of every category above; new categories must be added here to be matched by All.
        /// </summary>
        All = Primitive | PrimitiveNullable | Object | Entity | FileData | FileLink | Enum | EnumNullable | EntityKey | EntityKeyNullable | Custom | CustomNullable | Void | Advanced | Report
    }

    [Flags]
    public enum DataTypeModifierFilter
    {
        None = 0,
        Single = 1,
        Collection = 2,
        All = Single | Collection
    }

    /// <summary>
    /// Equality is by IDataType, so implementations must agree on identity.
    /// </summary>
    public interface IDataType : IEquatable<IDataType>
    {
        Guid Guid { get; }

        string Name { get; }

        /// <summary>
        /// <return>true if object has a base class</return>
        /// </summary>		
        bool HasBase { get; }

        /// <summary>
        /// Presumably null when HasBase is false.
        /// </summary>
        Guid? BaseDataTypeKey { get; }



        /// <summary>
        /// Gets unique String key, that identifies this datatype. Key may be used by another service like web or mobile services.
        /// </summary>
        string GetSerializationName(IDataTypeManager typeManager);


        string GetCodeName(IDataTypeManager manager);


        /// <summary>
        /// The manager is optional and may be null.
        /// </summary>
        bool IsValueType(IDataTypeManager? manager = null);


        IDataType GetBaseDataType(IDataTypeManager manager);
    }


    public interface INameSuffix
    {
        string? NameSuffix { get; set; }

    }


    public interface INamedObject
    {
        [JsonIgnore] string Name { get; set; }
        string GetNormalizedName(string originalName);
    }

    /// <summary>
    /// Marks object as system.
    /// </summary>
    public interface ISystem
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        bool IsSystem { get; }


        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        bool IsSystemHidden { get; }
    }

    public interface ICodeObject
    {
        string CodeName { get; }
    }
}


namespace SolveLix.DatatypeSystem.Contracts
{

    /// <summary>
    /// Interface describes item in dataset for entity, or dataset class. 
    /// The object of this item type defines dataset columns
    /// </summary>
    public interface ITypeDefinition : ICodeObject
    {
        IEnumerable<IUniqueTypedMember> PropertyMembers { get; }

        Guid Guid { get; }



        IDataType DataType { get; }

    }

    public enum UniqueIndexType
    {
        /// <summary>
        /// Chooses which key GetUniqueIndex returns: the numeric index or the unique name.
        /// </summary>
        UniqueIndx = 0, UniqueName = 1
    }

    /// <summary>
    /// Common interface for all objects that may be referenced from the DesignDataset 
    /// by UniqueIndx int member.
    /// </summary>
    public interface IUniqueIndexedMember
    {
        string GetUniqueIndex(UniqueIndexType type = UniqueIndexType.UniqueIndx);
    }


    /// <summary>
    /// This interface is used for all DataObjects of [Any] user type
    /// </summary>
    public interface ITyped
    {
        Guid DataTypeKey { get; }

        /// <summary>
        /// Resolves DataTypeKey to a handle through the given manager.
        /// </summary>
        DataTypeHandle GetDataType(IDataTypeManager manager);
    }
}
