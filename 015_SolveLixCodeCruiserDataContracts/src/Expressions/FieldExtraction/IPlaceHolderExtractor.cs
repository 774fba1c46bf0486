/*
 * Reads a placeholder path against a data object, global contexts and a type manager into a
 * PlaceHolderExtractResult; the interface carries the ResolveDependency attribute with the
 * singleton lifetime value.
 */
using System.Collections.Generic;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IPlaceHolderExtractor
    {
        PlaceHolderExtractResult Extract(IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager, string path, bool checkLastForPlainProperty);
    }
}
