/*
 * Tells the generic data-object comparison how to match Oracle data objects between a source and a
 * target, and which properties to compare once they are matched. Matching uses only schema and
 * name. GetObjectProperties yields type, schema and name for every object, plus the body for
 * views. As a result, two objects of different type with the same schema and name pair up and then
 * differ by their ObjectType property.
 */
using System.Collections.Generic;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.ObjectProperties;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Object;

namespace SolveLix.Database.Oracle.Compare;

public sealed class OracleDataObjectPairController<TPair> : DatabaseDataObjectPairController<OracleDataObject, TPair, OracleProperties>
    where TPair : ComparedObject<IDatabaseObject, TPair>
{
    /// <summary>
    /// Only the Settings values are compared, not object references, so objects loaded from two
    /// different databases can pair.
    /// </summary>
    public override bool IsPair(OracleDataObject source, OracleDataObject target, IDatabaseDataObjectCompareContext<TPair> context)
    {
        OracleDataObjectSettings sourceSettings = source.Settings;
        OracleDataObjectSettings targetSettings = target.Settings;

        return sourceSettings.Name == targetSettings.Name &&
               sourceSettings.Schema == targetSettings.Schema;
    }

    public override IEnumerable<ObjectProperty<OracleProperties>> GetObjectProperties(OracleDataObject obj)
    {
        yield return CreateProperty(OracleProperties.ObjectType, obj.Settings.Type);
        yield return CreateProperty(OracleProperties.Schema, obj.Settings.Schema);
        yield return CreateProperty(OracleProperties.ObjectName, obj.Settings.Name);

        if (obj.Settings.Type == OracleDataObjectType.View)
        {
            // A null ExtraSettings casts to null, and the view then yields a null ViewBody. A
            // non-null ExtraSettings of another type throws InvalidCastException at this cast.
            OracleDataObjectViewExtraSettings? viewSettings = (OracleDataObjectViewExtraSettings) obj.Settings.ExtraSettings!;
            yield return CreateProperty(OracleProperties.ViewBody, viewSettings?.Body);
        }
    }

}
