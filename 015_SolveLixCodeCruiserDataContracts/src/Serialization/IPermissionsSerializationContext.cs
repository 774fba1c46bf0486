/*
 * Serialization contexts that resolve names: one finds a global permission by name, and the module
 * context also fetches a named tree item of a requested type and serializes data types.
 */
using SolveLix.Common.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization
{
    public interface IPermissionsSerializationContext : ISerializationContext
    {
        Permission GetGlobalPermission(string name);
    }

    public interface IModuleSerializationContext : IPermissionsSerializationContext, ISerializationContext, IDataTypesSerializationContext
    {
        T GetTreeItem<T>(string name) where T : INamedObject;
    }
}
