/*
 * Hands one IModuleSerializationContext to AddSerializationContext, typed as data-type, permission
 * and module context, so the tree-item link converters can later fetch it from these options.
 */
using System.Text.Json;
using SolveLix.Common.Serialization;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization;

public static class DeserializationContextExtensions
{
    public static void AddContext(this JsonSerializerOptions options, IModuleSerializationContext context)
    {
        options.AddSerializationContext<IDataTypesSerializationContext, IPermissionsSerializationContext, IModuleSerializationContext>(context);
    }
}
