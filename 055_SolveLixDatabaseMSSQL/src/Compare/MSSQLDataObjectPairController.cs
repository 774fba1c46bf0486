/*
 * Matches MSSQL tables, views and other data objects across the compared sides, and lists the
 * properties compared for each. Two objects pair when both their name and schema are equal. Type
 * is not checked, so a table and a view with the same schema and name still pair, and then differ
 * in their ObjectType property.
 */
using System;
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Object;
using SolveLix.Database.MSSQL.ObjectProperties;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Compare;
public sealed class MSSQLDataObjectPairController<TPair> :
    DatabaseDataObjectPairController<MSSQLDataObject, TPair, MSSQLProperties>
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    public override bool IsPair(MSSQLDataObject source, MSSQLDataObject target, IDatabaseDataObjectCompareContext<TPair> context)
    {
        var sett = source.Settings;
        var otherSett = target.Settings;

        return sett.Name == otherSett.Name && sett.Schema == otherSett.Schema;
    }

    public override IEnumerable<ObjectProperty<MSSQLProperties>> GetObjectProperties(MSSQLDataObject obj)
    {
        // Type, schema and name are yielded for every object, and a view also adds its body.
        yield return CreateProperty(MSSQLProperties.ObjectType, obj.Settings.Type);
        yield return CreateProperty(MSSQLProperties.Schema, obj.Settings.Schema);
        yield return CreateProperty(MSSQLProperties.ObjectName, obj.Settings.Name);

        if (obj.Settings.Type == MSSQLDataObjectType.View)
        {
            // A View's ExtraSettings must be a view extra-settings instance or null, since any
            // other type makes this cast throw. When it is null, extra?.Body yields a null
            // ViewBody value.
            var extra = (MSSQLDataObjectViewExtraSettings)obj.Settings.ExtraSettings;
            yield return CreateProperty(MSSQLProperties.ViewBody, extra?.Body);
        }

    }
}
