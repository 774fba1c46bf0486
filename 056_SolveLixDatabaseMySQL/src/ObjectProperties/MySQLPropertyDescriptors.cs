/*
 * Registers the typed properties that describe MySQL objects, fields, indexes and relations, each
 * keyed by a MySQLProperties value. All of them are added once, in the constructor. Some are
 * paired with a private static converter that turns the value into a string: an SQL type name
 * becomes its script name, a data object becomes its full name, and a field collection becomes a
 * joined list of its field names.
 */
namespace SolveLix.Database.MySQL.ObjectProperties;

using Database.Contracts.Objects;
using Database.Contracts.ObjectProperties;
using Database.ObjectProperties;
using Helper;
using Properties;
using Objects;
using System.Linq;

/// <summary>MySQL property descriptors</summary>
public sealed class MySQLPropertyDescriptors : ObjectPropertyDescriptors<MySQLProperties, PropertyNames>
{
    /// <summary>Ctor</summary>
    public MySQLPropertyDescriptors()
    {
        // Object-level properties: name, schema, kind and the body text used by views.
        Add<string>(MySQLProperties.ObjectName);
        Add<string>(MySQLProperties.Schema);
        Add<MySQLDataObjectType>(MySQLProperties.ObjectType);
        Add<string>(MySQLProperties.ViewBody);

        // Field properties line up with MySQLFieldSettings members, including the identity seed
        // and increment and the computed and default bodies held in its extra settings.
        Add<string>             (MySQLProperties.FieldName);
        Add<MySQLFieldType>     (MySQLProperties.FieldType);
        // The SQL type is the only string property with a converter, so the value passes through
        // ConvertSqlType.
        Add<string>             (MySQLProperties.FieldSqlType, ConvertSqlType);
        Add<int>                (MySQLProperties.FieldLength);
        Add<bool>               (MySQLProperties.FieldNullable);
        Add<byte>               (MySQLProperties.FieldPrecision);
        Add<byte>               (MySQLProperties.FieldScale);
        Add<int>                (MySQLProperties.FieldIdentitySeed);
        Add<int>                (MySQLProperties.FieldIdentityIncrement);
        Add<string>             (MySQLProperties.FieldComputedBody);
        Add<string>             (MySQLProperties.FieldDefaultValue);

        Add<string>             (MySQLProperties.IndexName);
        // Index field lists go through ConvertFields, so a collection of fields appears as one
        // comma-separated string.
        Add<IFieldCollection>   (MySQLProperties.IndexFields, ConvertFields);

        Add<string>                 (MySQLProperties.RelationName);
        // Both relation ends go through ConvertObject and are represented by their full names.
        Add<MySQLDataObject>        (MySQLProperties.RelationChild,                 ConvertObject);
        Add<MySQLDataObject>        (MySQLProperties.RelationParent,                ConvertObject);
        Add<IFieldCollection>       (MySQLProperties.RelationChildFields,           ConvertFields);
        Add<IFieldCollection>       (MySQLProperties.RelationParentFields,          ConvertFields);
        Add<MySQLRelationActionType>(MySQLProperties.RelationOnDeleteAction);
        Add<MySQLRelationActionType>(MySQLProperties.RelationOnUpdateAction);
    }
    /// <summary>
    /// Looks up the helper's type descriptor for the given name and returns its ScriptName.
    /// </summary>
    private static string ConvertSqlType(string sqlType) =>
        MySQLHelper.Types
                   .Descriptors.GetDescriptorByType(sqlType)
                   .ScriptName;
    /// <summary>
    /// A null object yields null through the null-conditional operator instead of throwing.
    /// </summary>
    private static string? ConvertObject(MySQLDataObject obj) => obj?.Settings.FullName;

    private static string? ConvertFields(IFieldCollection fields)
    {
        // A null collection yields null, an empty one yields an empty string, and fields named Id
        // and Name yield "Id, Name".
        return fields is null ?null : string.Join(", ", fields.Fields.Select(f => f.Settings.Name));
    }
}
