/*
 * Lists the comparable properties of one MySQL field so the base pair controller can match and
 * diff fields. The sequence is built lazily by an iterator. Name, field type, SQL type and
 * nullability come first for every field. Length, precision and scale follow only when the field's
 * type descriptor reports them. The extra settings are added last, chosen by field type.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.ObjectProperties;
using SolveLix.Database.MySQL.Objects;
using MySQLSettings = SolveLix.Database.MySQL.Objects.MySQLFieldSettings;
using SolveLix.Database.MySQL.Objects.ExtraSettings.Field;

namespace SolveLix.Database.MySQL.Compare
{
    public sealed class MySQLFieldPairController<TPair> : DatabaseFieldPairController<MySQLField,
        TPair, MySQLProperties> where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        /// <inheritdoc />
        public override IEnumerable<ObjectProperty<MySQLProperties>> GetObjectProperties(MySQLField obj)
        {
            // The settings are read only when enumeration starts, because the iterator body runs
            // on the first MoveNext and not at the call.
            MySQLSettings settings = obj.Settings;

            yield return CreateProperty(MySQLProperties.FieldName, settings.Name);
            yield return CreateProperty(MySQLProperties.FieldType, settings.Type);
            yield return CreateProperty(MySQLProperties.FieldSqlType, settings.SqlType);
            yield return CreateProperty(MySQLProperties.FieldNullable, settings.Nullable);

            // Size properties are gated by descriptor flags, so a type without length yields no
            // FieldLength entry instead of an unused value that could differ between two fields.
            if (settings.Descriptor.HasLength)
                yield return CreateProperty(MySQLProperties.FieldLength, settings.Length);

            if (settings.Descriptor.HasPrecision)
                yield return CreateProperty(MySQLProperties.FieldPrecision, settings.Precision);

            if (settings.Descriptor.HasScale)
                yield return CreateProperty(MySQLProperties.FieldScale, settings.Scale);

            // Each cast assumes ExtraSettings matches settings.Type; a mismatch throws
            // InvalidCastException during enumeration. For None, nothing more is yielded.
            switch (settings.Type)
            {
                case MySQLFieldType.Regular:
                    MySQLFieldRegularExtraSettings regular = 
                        (MySQLFieldRegularExtraSettings)settings.ExtraSettings;

                    // A null or empty default yields no property, so a field without a default and
                    // one with an empty default compare alike.
                    if (!string.IsNullOrEmpty(regular.DefaultValue))
                        yield return CreateProperty(MySQLProperties.FieldDefaultValue, regular.DefaultValue);
                    break;
                case 
                    MySQLFieldType.Identity:
                    MySQLFieldIdentityExtraSettings extra =
                        (MySQLFieldIdentityExtraSettings)settings.ExtraSettings;

                    yield return CreateProperty(MySQLProperties.FieldIdentitySeed, extra.Seed);
                    yield return CreateProperty(MySQLProperties.FieldIdentityIncrement, extra.Increment);
                    break;
                case MySQLFieldType.Computed:
                    MySQLFieldComputedExtraSettings computed =
                        (MySQLFieldComputedExtraSettings)settings.ExtraSettings;

                    yield return CreateProperty(MySQLProperties.FieldComputedBody, computed.Body);
                    break;
            }
        }
    }
}
