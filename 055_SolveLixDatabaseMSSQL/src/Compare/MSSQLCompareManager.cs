/*
 * Supplies the MSSQL pieces that the generic DatabaseCompareManager base needs to compare two
 * databases. These are the platform identity, one pair controller for each kind of object (fields,
 * indexes, data objects and relations), and the property keys used for relation ends and index
 * fields. Each Get method builds a new controller typed by the caller's TPair.
 */
using SolveLix.Compare.Contracts;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.ObjectProperties;

namespace SolveLix.Database.MSSQL.Compare;

internal sealed class MSSQLCompareManager :
    DatabaseCompareManager<MSSQLProperties>
{

    public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

    public override IPairController<IDatabaseField, TPair, ICompareContext<IDatabaseObject, TPair>> GetDatabaseFieldController<TPair>()
    {
        // A new controller is created on every call, and nothing is cached or shared between
        // callers.
        return new MSSQLFieldPairController<TPair>();
    }

    public override IPairController<IDatabaseDataObjectIndex, TPair, IDatabaseDataObjectIndexCompareContext<TPair>> GetDataObjectIndexController<TPair>()
    {
        return new MSSQLDataObjectIndexPairController<TPair>();
    }

    public override IPairController<IDatabaseDataObject, TPair, IDatabaseDataObjectCompareContext<TPair>> GetDataObjectController<TPair>()
    {
        return new MSSQLDataObjectPairController<TPair>();
    }

    public override IPairController<IDatabaseDataObjectRelation, TPair, IDatabaseDataObjectRelationCompareContext<TPair>> GetRelationController<TPair>()
    {
        return new MSSQLDataObjectRelationPairController<TPair>();
    }

    protected override ICommonObjectProperties<MSSQLProperties> GetCommonProperties()
    {
        // These keys are the same ones the relation and index controllers return from their key
        // overrides, so the manager and the controllers label the same properties.
        return new CommonObjectProperties<MSSQLProperties>(
            relationChild: MSSQLProperties.RelationChild,
            relationParent: MSSQLProperties.RelationParent,
            relationChildFields: MSSQLProperties.RelationChildFields,
            relationParentFields: MSSQLProperties.RelationParentFields,
            indexFields: MSSQLProperties.IndexFields
        );
    }
}
