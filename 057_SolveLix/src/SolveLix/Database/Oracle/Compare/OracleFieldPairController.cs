/*
 * Turns an Oracle field into a lazily yielded sequence of comparable properties, each wrapped by
 * the inherited CreateProperty under an OracleProperties key. Name, kind, SQL type and nullability
 * come first. Length, precision and scale follow only when the field's type descriptor declares
 * them. The last entries depend on the field's kind, read from its kind-specific extra settings.
 */
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Field;
using SolveLix.Database.Oracle.ObjectProperties;
using System.Collections.Generic;

namespace SolveLix.Database.Oracle.Compare
{
    public sealed class OracleFieldPairController<TPair>
        : DatabaseFieldPairController<OracleField, TPair, OracleProperties>
        where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        /// <summary>
        /// Nothing runs until the sequence is enumerated, and each enumeration rereads
        /// obj.Settings, so a change to the field between two passes shows up in the second.
        /// </summary>
        public override IEnumerable<ObjectProperty<OracleProperties>> GetObjectProperties(OracleField obj)
        {
            OracleFieldSettings settings = obj.Settings;

            yield return CreateProperty(OracleProperties.FieldName, settings.Name);
            yield return CreateProperty(OracleProperties.FieldType, settings.Type);
            yield return CreateProperty(OracleProperties.FieldSqlType, settings.SqlType);
            yield return CreateProperty(OracleProperties.FieldNullable, settings.Nullable);

            // Each of these three is gated on the descriptor, not on the value: a type whose
            // HasLength is false yields no FieldLength entry even when Length holds a number.
            if (settings.Descriptor.HasLength)
                yield return CreateProperty(OracleProperties.FieldLength, settings.Length);

            if (settings.Descriptor.HasPrecision)
                yield return CreateProperty(OracleProperties.FieldPrecision, settings.Precision);

            if (settings.Descriptor.HasScale)
                yield return CreateProperty(OracleProperties.FieldScale, settings.Scale);

            // ExtraSettings must be the class that matches Type, or the cast throws
            // InvalidCastException once enumeration reaches it; Type None matches no case and adds
            // nothing.
            switch (settings.Type)
            {
                case OracleFieldType.Regular:
                    OracleFieldRegularExtraSettings regular
                        = (OracleFieldRegularExtraSettings)settings.ExtraSettings;
                    // A null default and an empty default both yield no FieldDefaultValue entry at
                    // all.
                    if (!string.IsNullOrEmpty(regular.DefaultValue))
                        yield return CreateProperty(OracleProperties.FieldDefaultValue, regular.DefaultValue);
                    break;
                case OracleFieldType.Identity:
                    OracleFieldIdentityExtraSettings identity
                        = (OracleFieldIdentityExtraSettings)settings.ExtraSettings;
                    yield return CreateProperty(OracleProperties.FieldIdentitySeed, identity.Seed);
                    yield return CreateProperty(OracleProperties.FieldIdentityIncrement, identity.Increment);
                    break;
                case OracleFieldType.Computed:
                    OracleFieldComputedExtraSettings computed
                        = (OracleFieldComputedExtraSettings)settings.ExtraSettings;
                    yield return CreateProperty(OracleProperties.FieldComputedBody, computed.Body);
                    break;
            }
        }
    }
}
