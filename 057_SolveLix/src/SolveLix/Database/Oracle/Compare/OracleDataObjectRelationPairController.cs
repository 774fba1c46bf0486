/*
 * Lists the Oracle-specific properties compared for a relation between data objects. These are the
 * relation name when the relation is not system-named, the parent and child properties yielded by
 * the base class, and the update and delete actions, in that order. The four key overrides tell
 * the base class which OracleProperties keys to use for the parent and child sides.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.ObjectProperties;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.Database.Oracle.Compare;

public sealed class OracleDataObjectRelationPairController<TPair> : DatabaseDataObjectRelationPairController<OracleDataObjectRelation, TPair, OracleProperties>
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    protected override OracleProperties ParentPropertyKey => OracleProperties.RelationParent;
    protected override OracleProperties ParentFieldsPropertyKey => OracleProperties.RelationParentFields;
    protected override OracleProperties ChildPropertyKey => OracleProperties.RelationChild;
    protected override OracleProperties ChildFieldsPropertyKey => OracleProperties.RelationChildFields;

    public override IEnumerable<ObjectProperty<OracleProperties>> GetObjectProperties(OracleDataObjectRelation obj)
    {
        // System-named relations carry generated names that can differ between databases. Leaving
        // the name out keeps otherwise equal relations from showing a difference.
        if (!obj.Settings.IsSystemNamed)
        {
            yield return CreateProperty(OracleProperties.RelationName, obj.Settings.Name);
        }

        foreach (ObjectProperty<OracleProperties> property in base.GetObjectProperties(obj))
        {
            yield return property;
        }

        yield return CreateProperty(OracleProperties.RelationOnUpdateAction, obj.Settings.UpdateAction);
        yield return CreateProperty(OracleProperties.RelationOnDeleteAction, obj.Settings.DeleteAction);
    }

}
