/*
 * Holds the resolved description of one child-to-parent relation for export, with all values fixed
 * at construction.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database;

public sealed class DataObjectRelationDatabaseMappingExport : IDataObjectRelationDatabaseMappingExport
{
    /// <summary>
    /// Null class names become empty strings, while the key-field collections and navigation fields
    /// are stored as given, including null. By default there is no field back to the child, and the
    /// relation is neither optional nor one-to-one.
    /// </summary>
    public DataObjectRelationDatabaseMappingExport(string childEntityClassName,
        string parentEntityClassName,
        IEntityField toParentField,
        ICollection<IEntityField> keyFields,
        ICollection<IEntityField> parentKeyFields,
        IEntityField toChildField = null,
        bool isOptional = false,
        bool oneToOne = false)
    {
        ChildEntityClassName = childEntityClassName ?? string.Empty;
        ParentEntityClassName = parentEntityClassName ?? string.Empty;
        IsOptional = isOptional;
        OneToOne = oneToOne;
        KeyFields = keyFields;
        ParentKeyFields = parentKeyFields;
        ToParentField = toParentField;
        ToChildField = toChildField;
    }

    public string ChildEntityClassName { get; }

    public string ParentEntityClassName { get; }

    /// <summary>
    /// The private setters are assigned only in the constructor, so this type never changes an
    /// instance after creation.
    /// </summary>
    public bool IsOptional { get; private set; }

    public bool OneToOne { get; private set; }

    public ICollection<IEntityField> KeyFields { get; private set; }

    public ICollection<IEntityField> ParentKeyFields { get; private set; }

    public IEntityField ToParentField { get; private set; }

    public IEntityField ToChildField { get; private set; }
}
