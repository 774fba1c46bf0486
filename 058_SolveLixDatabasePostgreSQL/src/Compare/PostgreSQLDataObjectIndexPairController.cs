using System;
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.ObjectProperties;

namespace SolveLix.Database.PostgreSQL.Compare
{
    /// <summary>
    /// Represents pair controller for PostgreSQL data object index.
    /// </summary>
    /// <typeparam name="TPair">The type of the compared object.</typeparam>
    public sealed class PostgreSQLDataObjectIndexPairController<TPair>: DatabaseDataObjectIndexPairController<PostgreSQLDataObjectIndex, TPair, PostgreSQLProperties>
        where TPair: ComparedObject<IDatabaseObject, TPair>
    {
        /// <inheritdoc />
        public override bool IsPair(PostgreSQLDataObjectIndex source, PostgreSQLDataObjectIndex target, IDatabaseDataObjectIndexCompareContext<TPair> context)
        {
            // Only object-key indexes are matched; every pair of them counts as a pair, since a
            // table has at most one, and any other index kind does not pair.
            if (source.IsObjectKey && target.IsObjectKey)
            {
                return true;
            }
            return false;
        }

        /// <inheritdoc />
        protected override PostgreSQLProperties FieldsPropertyKey => PostgreSQLProperties.IndexFields;

        /// <inheritdoc />
        public override IEnumerable<ObjectProperty<PostgreSQLProperties>> GetObjectProperties(PostgreSQLDataObjectIndex obj)
        {
            // System-generated names vary between databases, so only user-given names are
            // compared.
            if (!obj.Settings.IsSystemNamed)
                yield return CreateProperty(PostgreSQLProperties.IndexName, obj.Settings.Name);

            foreach (var property in base.GetObjectProperties(obj))
                yield return property;
        }
    }
}
