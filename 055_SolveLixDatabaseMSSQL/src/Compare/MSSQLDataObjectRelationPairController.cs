/*
 * Describes MSSQL foreign-key relations for comparison. It gives the base class the property keys
 * for the parent and child objects and their field lists, and lists the properties compared for
 * each relation. Pairing is inherited from the base class.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.ObjectProperties;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Compare;
public sealed class MSSQLDataObjectRelationPairController<TPair> :
    DatabaseDataObjectRelationPairController<MSSQLDataObjectRelation, TPair, MSSQLProperties>
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    protected override MSSQLProperties ParentPropertyKey => MSSQLProperties.RelationParent;

    protected override MSSQLProperties ParentFieldsPropertyKey => MSSQLProperties.RelationParentFields;

    protected override MSSQLProperties ChildPropertyKey => MSSQLProperties.RelationChild;

    protected override MSSQLProperties ChildFieldsPropertyKey => MSSQLProperties.RelationChildFields;

    public override IEnumerable<ObjectProperty<MSSQLProperties>> GetObjectProperties(MSSQLDataObjectRelation obj)
    {
        // As with indexes, a system-generated relation name is left out and is not compared.
        if (!obj.Settings.IsSystemNamed)
        {
            yield return CreateProperty(MSSQLProperties.RelationName, obj.Settings.Name);
        }

        foreach (var prop in base.GetObjectProperties(obj))
            yield return prop;

        // The update and delete actions are always yielded after the base properties, even for
        // system-named relations.
        yield return CreateProperty(MSSQLProperties.RelationOnUpdateAction, obj.Settings.UpdateAction);

        yield return CreateProperty(MSSQLProperties.RelationOnDeleteAction, obj.Settings.DeleteAction);

    }
}
