using SolveLix.Compare.Contracts;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.ObjectProperties;

namespace SolveLix.Database.PostgreSQL.Compare
{
    /// <summary>
    /// Represents compare manager of the PostgreSQL database
    /// </summary>
    public sealed class PostgreSQLCompareManager : DatabaseCompareManager<PostgreSQLProperties>
    {
        /// <inheritdoc />
        public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

        /// <inheritdoc />
        public override IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> GetDatabaseFieldController<TPair>() => new PostgreSQLFieldPairController<TPair>();

        /// <inheritdoc />
        public override IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> GetDataObjectIndexController<TPair>() => 
            new PostgreSQLDataObjectIndexPairController<TPair>();

        /// <inheritdoc />
        public override IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>> GetDataObjectController<TPair>() => new PostgreSQLDataObjectPairController<TPair>();

        /// <inheritdoc />
        public override IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>> GetRelationController<TPair>() => 
            new PostgreSQLDataObjectRelationPairController<TPair>();

        /// <inheritdoc />
        protected override ICommonObjectProperties<PostgreSQLProperties> GetCommonProperties() =>
            new CommonObjectProperties<PostgreSQLProperties>(
                PostgreSQLProperties.RelationChild,
                PostgreSQLProperties.RelationParent,
                PostgreSQLProperties.RelationChildFields,
                PostgreSQLProperties.RelationParentFields,
                PostgreSQLProperties.IndexFields);
    }
}
