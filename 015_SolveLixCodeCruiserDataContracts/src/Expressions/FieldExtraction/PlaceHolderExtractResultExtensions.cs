using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;

public static class PlaceHolderExtractResultExtensions
{
    /// <summary>
    /// True when the property path navigates into a data object of an external source, whose
    /// values are not read through the database.
    /// </summary>
    public static bool HasExternalSource(this PlaceHolderExtractResult result, IDataTypeManager typesManager) =>
        result.IsDataObjectProperty && result.Properties.Any(p =>
            p.FieldType != EntityFieldType.Plain && typesManager.ResolveMemberTypeEntity(p) is IExternalSourceDataObject);
}
