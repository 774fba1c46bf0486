/*
 * Resolves data type handles and converters for one module, on top of the base manager. Handle
 * lookup first tries the module's pre-registration registry, using the parsed name plus
 * serialization path, and falls back to the base lookup. A base InvalidOperationException is
 * rethrown with a hint and a sample of entity names. Converters come from the base first, then
 * from the enum/CLR pair when an enum's base type key equals the CLR type's Guid.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject;
using SolveLix.CodeCruiser.Data.Types.Converters;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Types;

/// <summary>
/// Datatype manager for a module
/// </summary>
public sealed class ModuleDataTypeManager : DataTypeManager
{
    private readonly Module _module;

    public ModuleDataTypeManager(Module holder) : base(holder)
    {
        _module = holder;
    }

    public override DataTypeHandle GetDataTypeHandleBySerializationName(string handleName)
    {
        // Parses the handle string into its name, its serialization path, and its optional,
        // collection and dictionary flags.
        handleName.GetDataTypeHandleBySerializationName(out (string name, string serializationPath, bool optional, bool isCollection, bool isDictionary) nameTypePair, out _);

        // Allow resolving pre-registered types
        if (!string.IsNullOrEmpty(nameTypePair.name))
        {
            var serializationName = nameTypePair.name + nameTypePair.serializationPath;
            // A missing registry skips straight to the base lookup.
            if (_module.DatatypeHandleRegistry != null &&
                _module.DatatypeHandleRegistry.TryGetBySerializationName(serializationName, out var preregistered))
            {
                // Dictionaries and collections both set the handle's single collection argument.
                return new DataTypeHandle(preregistered.Guid, nameTypePair.optional,
                    nameTypePair.isCollection || nameTypePair.isDictionary);
            }
        }

        try
        {
            return base.GetDataTypeHandleBySerializationName(handleName);
        }
        catch (InvalidOperationException ex)
        {
            // The original exception is kept as InnerException.
            throw CreateUnknownHandleException(handleName, ex);
        }
    }

    private InvalidOperationException CreateUnknownHandleException(string handleName, Exception inner)
    {
        var registry = _module.DatatypeHandleRegistry;
        var suggestion = BuildSuggestion(handleName, registry);
        // Lists at most 20 entity names, in sorted order, to keep the message short.
        var knownEntitySample = string.Join(", ",
            _module.DataObjects.Select(e => e.Name).OrderBy(x => x).Take(20));
        return new InvalidOperationException(
            $"Unknown datatype handle '{handleName}'. {suggestion} Known entity handles: [{knownEntitySample}].",
            inner);
    }

    private static string BuildSuggestion(string handleName, ProjectDatatypeHandleRegistry? registry)
    {
        // Hints are specific only for handles that start with "entity:", in any letter case.
        if (registry == null || !handleName.StartsWith("entity:", StringComparison.OrdinalIgnoreCase))
        {
            return "Ensure referenced artifacts exist and load order pre-registration completed.";
        }

        var entityName = handleName.Substring("entity:".Length);
        // For example, "entity:Order" with dataObjects/Order.yml present is reported as a
        // registration-order problem, and without that file it is reported as missing.
        if (registry.HasEntityArtifactFile(entityName))
        {
            return $"dataObjects/{entityName}.yml exists but entity '{entityName}' is not registered yet; retry after sequential load or check dbMappings/dataObjects.yml.";
        }

        return $"Missing dataObjects/{entityName}.yml for handle '{handleName}'.";
    }

    protected override IDataTypeConverter GetConverter(DataTypeDescriptor from, DataTypeDescriptor to)
    {
        var baseConverter = base.GetConverter(from, to);
        if (baseConverter != null)
        {
            return baseConverter;
        }

        // The enum must be based on exactly this CLR type, matched by Guid.
        if (from.Type.IsClrType() && to.Type.IsEnum() && to.Type.BaseDataTypeKey == from.Type.Guid)
        {
            return new ClrToEnumTypeConverter(from, to);
        }

        if (from.Type.IsEnum() && to.Type.IsClrType() && from.Type.BaseDataTypeKey == to.Type.Guid)
        {
            return new EnumTypeToClrConverter(from, to);
        }

        // Null means no converter exists for this pair.
        return null;
    }
}
