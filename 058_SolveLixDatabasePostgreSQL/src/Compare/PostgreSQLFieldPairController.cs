/*
 * Lists a PostgreSQL column's comparable properties as a lazily yielded sequence. Name, type, SQL
 * type and nullability always come first, then the size parts the type descriptor allows. Last
 * comes at most one block, chosen by the class of the extra settings. A column with no matching
 * block, such as a regular one without a default, yields only the first parts.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.ObjectProperties;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;

namespace SolveLix.Database.PostgreSQL.Compare
{
    /// <summary>
    /// Represents pair controller for PostgreSQL column.
    /// </summary>
    /// <typeparam name="TPair">The type of the compared object.</typeparam>
    public sealed class PostgreSQLFieldPairController<TPair> : DatabaseFieldPairController<PostgreSQLField, TPair, PostgreSQLProperties>
        where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        /// <summary>
        /// Size parts are listed only when the SQL type has them; the extra settings give the
        /// default value, the identity numbering or the computed body.
        /// </summary>
        public override IEnumerable<ObjectProperty<PostgreSQLProperties>> GetObjectProperties(PostgreSQLField obj)
        {
            // As an iterator, the body runs when the result is enumerated, so the settings are
            // read at that point rather than at the call.
            var settings = obj.Settings;

            yield return CreateProperty(PostgreSQLProperties.FieldName, settings.Name);
            yield return CreateProperty(PostgreSQLProperties.FieldType, settings.Type);
            yield return CreateProperty(PostgreSQLProperties.FieldSqlType, settings.SqlType);
            yield return CreateProperty(PostgreSQLProperties.FieldNullable, settings.Nullable);

            // For example, a descriptor with only HasLength set yields five properties before the
            // extra-settings block.
            if (settings.Descriptor.HasLength)
                yield return CreateProperty(PostgreSQLProperties.FieldLength, settings.Length);
            if (settings.Descriptor.HasPrecision)
                yield return CreateProperty(PostgreSQLProperties.FieldPrecision, settings.Precision);
            if (settings.Descriptor.HasScale)
                yield return CreateProperty(PostgreSQLProperties.FieldScale, settings.Scale);

            // Only the first matching case runs; settings of any other class, or null, add
            // nothing.
            switch (settings.ExtraSettings)
            {
                // A null or empty default adds no property, so a column with either compares like
                // one without a default.
                case PostgreSQLFieldRegularExtraSettings regular when !string.IsNullOrEmpty(regular.DefaultValue):
                    yield return CreateProperty(PostgreSQLProperties.FieldDefaultValue, regular.DefaultValue);
                    break;
                // Seed and increment are listed together.
                case PostgreSQLFieldIdentityExtraSettings identity:
                    yield return CreateProperty(PostgreSQLProperties.FieldIdentitySeed, identity.Seed);
                    yield return CreateProperty(PostgreSQLProperties.FieldIdentityIncrement, identity.Increment);
                    break;
                case PostgreSQLFieldComputedExtraSettings computed:
                    yield return CreateProperty(PostgreSQLProperties.FieldComputedBody, computed.Body);
                    break;
            }
        }
    }
}
