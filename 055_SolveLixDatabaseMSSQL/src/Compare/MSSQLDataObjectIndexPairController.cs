/*
 * Matches MSSQL indexes across the two compared sides and lists the properties compared for each
 * one. Pairing looks only at whether both indexes are object keys, not at names or fields. An
 * index's properties are its name, when that name is not system-generated, followed by the base
 * controller's properties, with fields reported under IndexFields.
 */
using System;
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.ObjectProperties;
using SolveLix.Database.Objects;
using FCContracts = SolveLix.Compare.Contracts;
using DBContracts = SolveLix.Database.Contracts;

namespace SolveLix.Database.MSSQL.Compare;

public sealed class MSSQLDataObjectIndexPairController<TPair> :
    DatabaseDataObjectIndexPairController<MSSQLDataObjectIndex, TPair, MSSQLProperties>
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    public override bool IsPair(MSSQLDataObjectIndex source, MSSQLDataObjectIndex target, DBContracts.Compare.IDatabaseDataObjectIndexCompareContext<TPair> context)
    {

        // Two key indexes pair whatever their names or fields are, and the context is not
        // consulted.
        if (source.IsObjectKey && target.IsObjectKey) return true;

        // Any other combination is treated as unpaired, so a non-key index on either
        // side does not pair.
        return false;
    }

    protected override MSSQLProperties FieldsPropertyKey => MSSQLProperties.IndexFields;

    public override IEnumerable<ObjectProperty<MSSQLProperties>> GetObjectProperties(MSSQLDataObjectIndex obj)
    {
        // A system-generated name is not yielded, so it never takes part in the comparison.
        if (!obj.Settings.IsSystemNamed)
        {
            yield return CreateProperty(MSSQLProperties.IndexName, obj.Settings.Name);
        }

        // The base properties come after the optional name.
        foreach (var prop in base.GetObjectProperties(obj))
            yield return prop;

    }
}
