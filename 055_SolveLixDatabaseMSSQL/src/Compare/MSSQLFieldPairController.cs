/*
 * Builds the list of named values that describe one MSSQL column for comparison. Name, field type,
 * SQL type index and nullability always appear. The SQL type's descriptor decides which size parts
 * follow, and the class of the extra settings decides the last entries. Values are yielded lazily
 * and always in the same order.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.ObjectProperties;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Field;

namespace SolveLix.Database.MSSQL.Compare;

/// <summary>
/// Lists the compared properties of one column; length, precision and scale only where the SQL
/// type has them, and the extra settings of its field type.
/// </summary>
public sealed class MSSQLFieldPairController<TPair> :
    DatabaseFieldPairController<MSSQLField, TPair, MSSQLProperties>
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    public override IEnumerable<ObjectProperty<MSSQLProperties>> GetObjectProperties(MSSQLField obj)
    {
        var settings = obj.Settings;

        yield return CreateProperty(MSSQLProperties.FieldName, settings.Name);
        yield return CreateProperty(MSSQLProperties.FieldType, settings.Type);
        yield return CreateProperty(MSSQLProperties.FieldSqlType, settings.SqlTypeIndex);
        yield return CreateProperty(MSSQLProperties.FieldNullable, settings.Nullable);

        // A type whose descriptor has only a length, for instance, yields the length but neither
        // precision nor scale.
        if (settings.Descriptor.HasLength)
            yield return CreateProperty(MSSQLProperties.FieldLength, settings.Length);

        if (settings.Descriptor.HasPrecision)
            yield return CreateProperty(MSSQLProperties.FieldPrecision, settings.Precision);

        if (settings.Descriptor.HasScale)
            yield return CreateProperty(MSSQLProperties.FieldScale, settings.Scale);

        // Extra settings of any other class, or null, match no case and add nothing.
        switch (settings.ExtraSettings)
        {
            // A regular column with a null or empty default adds nothing here.
            case MSSQLFieldRegularExtraSettings regular when !string.IsNullOrEmpty(regular.DefaultValue):
                yield return CreateProperty(MSSQLProperties.FieldDefaultValue, regular.DefaultValue);
                break;
            // Identity columns always give both seed and increment.
            case MSSQLFieldIdentityExtraSettings identity:
                yield return CreateProperty(MSSQLProperties.FieldIdentitySeed, identity.Seed);
                yield return CreateProperty(MSSQLProperties.FieldIdentityIncrement, identity.Increment);
                break;
            case MSSQLFieldComputedExtraSettings computed:
                yield return CreateProperty(MSSQLProperties.FieldComputedBody, computed.Body);
                break;
        }
    }
}
