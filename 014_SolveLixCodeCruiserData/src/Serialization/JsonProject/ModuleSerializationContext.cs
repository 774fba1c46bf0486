/*
 * Adapts one Module to four serialization context interfaces, so a single object can answer name,
 * permission, type and enum-constant lookups during deserialization. Name lookups ignore letter
 * case and take the first match.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

internal sealed class ModuleSerializationContext : IModuleSerializationContext, IPermissionsSerializationContext, IDataTypesSerializationContext, IConstantInputJsonSerializationContext
{
    private readonly Module _module;
    private readonly System.Func<string, object> _enumMemberGuidFallback;

    public ModuleSerializationContext(Module module)
    {
        _module = module;
        // Built once per context from the module and returned unchanged through
        // TryResolveEnumMemberConstantByGuid.
        _enumMemberGuidFallback = CodeCruiser.Data.DataFilter.EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant(module);
    }

    public T GetTreeItem<T>(string name) where T : INamedObject
    {
        // Null or empty names return default without searching the module's tree items.
        return !string.IsNullOrEmpty(name) ? _module.GetTreeItems<T>().FirstOrDefault(x => string.Equals(x.Name, name, System.StringComparison.OrdinalIgnoreCase)) : default;
    }

    public Permission GetGlobalPermission(string name)
    {
        return _module.GlobalPermissions.Permissions.FirstOrDefault(x => string.Equals(x.Name, name, System.StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Fetched from the module on every access instead of being stored.
    /// </summary>
    public IDataTypeManager TypeManager => _module.GetTypesManager();

    IDataTypeManager IConstantInputJsonSerializationContext.TypeManager => TypeManager;

    System.Func<string, object> IConstantInputJsonSerializationContext.TryResolveEnumMemberConstantByGuid => _enumMemberGuidFallback;
}
