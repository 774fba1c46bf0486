/*
 * Formats injected services and collection managers as one comma-separated parameter list, or
 * argument list, for generated code.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data;

public static class UsageHelper
{
    public static string GetDependenciesParams(UsedService[] usedServices, CollectionManagerUsage[] collectionManagers = null, bool includeTypes = true)
    {
        usedServices ??= [];
        collectionManagers ??= [];
            
        // Null arrays count as empty, giving an empty string. Union drops repeated entries. With
        // includeTypes false, services a and b give "a, b"; with it true, each entry is prefixed
        // by its type.
        return includeTypes ? string.Join(", ", usedServices.Select(s => $"{s.Type} {s.VariableName}").Union(collectionManagers.Select(c => $"{c.TypeName} {c.PropertyName.ToCamelCase()}"))) : string.Join(", ", usedServices.Select(s => s.VariableName).Union(collectionManagers.Select(c => c.PropertyName.ToCamelCase())));
    }
}
