/*
 * Supplies the Oracle-specific pieces to the generic DatabaseCompareManager. These are the
 * platform identity, a pair controller for each kind of compared element (fields, indexes, data
 * objects and relations), and the mapping of shared comparison roles to OracleProperties keys.
 * Each controller getter is generic over TPair, so the base comparison can request controllers for
 * whichever pair type it builds.
 */
using SolveLix.Compare.Contracts;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Oracle.ObjectProperties;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.Database.Oracle.Compare;

public sealed class OracleCompareManager : DatabaseCompareManager<OracleProperties>
{
    public override DatabasePlatform Platform => OraclePlatformManager.Platform;

    /// <summary>
    /// Every controller getter returns a new controller on each call, so no controller is cached or
    /// shared between comparisons.
    /// </summary>
    public override IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> GetDatabaseFieldController<TPair>()
    {
        return new OracleFieldPairController<TPair>();
    }

    public override IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> GetDataObjectIndexController<TPair>()
    {
        return new OracleDataObjectIndexPairController<TPair>();
    }

    public override IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>> GetDataObjectController<TPair>()
    {
        return new OracleDataObjectPairController<TPair>();
    }

    public override IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>> GetRelationController<TPair>()
    {
        return new OracleDataObjectRelationPairController<TPair>();
    }

    /// <summary>
    /// The arguments follow the constructor's order: relation child, relation parent, their field
    /// lists, then index fields. Swapping two of them would hand the shared code the wrong key for
    /// that role.
    /// </summary>
    protected override ICommonObjectProperties<OracleProperties> GetCommonProperties()
    {
        return new CommonObjectProperties<OracleProperties>(
            OracleProperties.RelationChild, 
            OracleProperties.RelationParent, 
            OracleProperties.RelationChildFields, 
            OracleProperties.RelationParentFields, 
            OracleProperties.IndexFields);
    }
}
