/*
 * Decides when two PostgreSQL data objects from the compared sides are the same object, and lists
 * the properties whose values are compared between them. Pairing needs an equal name and an equal
 * schema, both checked with ordinal string equality. The property list always holds the type, the
 * schema and the name, and for a view it also holds the view body.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;
using SolveLix.Database.PostgreSQL.ObjectProperties;

namespace SolveLix.Database.PostgreSQL.Compare
{
    /// <summary>
    /// Represents pair controller for PostgreSQL data object.
    /// </summary>
    /// <typeparam name="TPair">The type of the compared object.</typeparam>
    public sealed class PostgreSQLDataObjectPairController<TPair>: DatabaseDataObjectPairController<PostgreSQLDataObject, TPair, PostgreSQLProperties>
        where TPair : ComparedObject<IDatabaseObject, TPair>
    {
        /// <inheritdoc />
        public override bool IsPair(PostgreSQLDataObject source, PostgreSQLDataObject target, IDatabaseDataObjectCompareContext<TPair> context)
        {
            var sourceSettings = source.Settings;
            var targetSettings = target.Settings;
            // The object type is not part of the match, so objects of different types with the
            // same schema and name still pair.
            return sourceSettings.Name == targetSettings.Name && sourceSettings.Schema == targetSettings.Schema;
        }

        /// <inheritdoc />
        public override IEnumerable<ObjectProperty<PostgreSQLProperties>> GetObjectProperties(PostgreSQLDataObject obj)
        {
            yield return CreateProperty(PostgreSQLProperties.ObjectType, obj.Settings.Type);
            yield return CreateProperty(PostgreSQLProperties.Schema, obj.Settings.Schema);
            yield return CreateProperty(PostgreSQLProperties.ObjectName, obj.Settings.Name);
            if (obj.Settings.Type == PostgreSQLDataObjectType.View)
            {
                // The cast throws if a view carries extra settings of some other type; when the
                // extra settings are null, the null-conditional yields a null body property
                // instead.
                var objExtraSettings = (PostgreSQLDataObjectViewExtraSettings) obj.Settings.ExtraSettings;
                yield return CreateProperty(PostgreSQLProperties.ViewBody, objExtraSettings?.Body);
            }
        }
    }
}
