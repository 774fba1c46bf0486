/*
 * Adds client action services, client actions and action parameters to a module on a get-or-create
 * basis, matching names case-insensitively and returning any existing match unchanged. It also
 * binds an existing server action to a screen, raising McpToolException with an error code when
 * the service or action is absent. The remaining types carry a batch generation request of
 * entities and relations deserialized from camelCase JSON, a count of a module's user artifacts,
 * and the request, result and failure shapes of a lookup field conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Runtime.CompilerServices;

using SolveLix.CodeCruiser.Compare;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.DatatypeSystem.Contracts;
using Module = SolveLix.CodeCruiser.Data.Module;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    /// <summary>
    /// A name match ignores case, so asking for "orders" when "Orders" exists returns the existing
    /// service and adds nothing.
    /// </summary>
    public ClientActionImplementationService CreateClientActionService(Module module, string serviceName)
    {
        var existing = module.ClientActionServices.FirstOrDefault(s => string.Equals(s.Name, serviceName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null) return existing;
        var service = new ClientActionImplementationService { Name = serviceName };
        module.ClientActionServices.Add(service);
        return service;
    }

    /// <summary>
    /// An existing action comes back as it is, so a differing title is not applied to it. A new
    /// action takes the title as its display name, falls back to actionName when the title is null,
    /// and is created with McpEnabled set.
    /// </summary>
    public ClientActionImplementation CreateClientAction(ClientActionImplementationService service, string actionName, string? title = null)
    {
        var existing = service.Implementations.FirstOrDefault(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null) return existing;
        var action = new ClientActionImplementation { Name = actionName, DisplayName = title ?? actionName, McpEnabled = true };
        service.Implementations.Add(action);
        return action;
    }

    /// <summary>
    /// Only the name is compared, so an existing parameter is returned even when its data type or
    /// payload flag differ from the arguments.
    /// </summary>
    public ActionImplementationParameter AddActionParameter(Module module, ActionImplementation action, string name, string dataType, bool payload)
    {
        var existing = action.Parameters.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existing is not null) return existing;
        // The data type name is resolved against the module only when a new parameter is built, so
        // an existing parameter skips resolution entirely.
        var dataTypeName = McpDataTypeResolver.Resolve(module, dataType);
        var parameter = new ActionImplementationParameter(name,
            new DataTypeHandle(dataTypeName, false, false), payload)
        { Usage = ActionParameterUsingType.Action };
        action.Parameters.Add(parameter);
        return parameter;
    }

    /// <summary>
    /// Unlike the creators above, this does not look for an existing binding. Two calls with the
    /// same names add two CustomServerAction entries to the screen.
    /// </summary>
    public CustomServerAction BindServerActionToScreen(Module module, Screen screen, string serviceName, string actionName, string title)
    {
        // A missing service stops the call before the action lookup, with code
        // "ActionServiceNotFound" and no details.
        var service = module.ServerActionServices.FirstOrDefault(s => string.Equals(s.Name, serviceName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException("ActionServiceNotFound", $"Server action service '{serviceName}' not found.", null);
        var implementation = service.Implementations.FirstOrDefault(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException("ActionNotFound", $"Server action '{actionName}' not found.", null);
        // The action keeps references to the service and implementation that were found, rather
        // than copies of their names.
        var action = new CustomServerAction { Name = actionName, DisplayName = title, Service = service, Implementation = implementation };
        screen.Actions.Add(action);
        return action;
    }
}

/// <summary>
/// With the defaults, a request that gives only entities is a dry run that is neither confirmed nor
/// persisted immediately. It generates data queries and wizards, but not screens.
/// </summary>
internal sealed class GenerationBatchRequest
{
    [System.Text.Json.Serialization.JsonPropertyName("projectPath")]
    public string? ProjectPath { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("moduleName")]
    public string? ModuleName { get; set; }
    [System.Text.Json.Serialization.JsonPropertyName("dryRun")]
    public bool DryRun { get; set; } = true;

    [System.Text.Json.Serialization.JsonPropertyName("entities")]
    public List<EntityDefinition> Entities { get; set; } = new();

    [System.Text.Json.Serialization.JsonPropertyName("relations")]
    public List<RelationDefinition> Relations { get; set; } = new();

    [System.Text.Json.Serialization.JsonPropertyName("confirmed")]
    public bool Confirmed { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("persistImmediately")]
    public bool PersistImmediately { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("generateDataQueries")]
    public bool GenerateDataQueries { get; set; } = true;

    [System.Text.Json.Serialization.JsonPropertyName("generateWizards")]
    public bool GenerateWizards { get; set; } = true;

    [System.Text.Json.Serialization.JsonPropertyName("generateScreens")]
    public bool GenerateScreens { get; set; }

    /// <summary>
    /// JsonIgnore keeps this list out of the JSON in both directions. Being get-only, the list
    /// cannot be replaced, only added to.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public List<EntityDefinition> PendingEnumArtifacts { get; } = new();
}

/// <summary>
/// The private setters mean the counts can only be filled through FromModule.
/// </summary>
internal sealed class ProjectArtifactCounts
{
    public int UserDataObjects { get; private set; }
    public int DataQueries { get; private set; }
    public int Wizards { get; private set; }
    public int Screens { get; private set; }

    /// <summary>
    /// The sum of the four counts; a module whose names are all blank or "Sys"-prefixed gives 0.
    /// </summary>
    public int TotalUserArtifacts => UserDataObjects + DataQueries + Wizards + Screens;

    public static ProjectArtifactCounts FromModule(Module module)
    {
        // The prefix check ignores case and matches any name that begins with those letters. So
        // "SysLog", "sysUser" and "SystemSettings" are skipped, while "Customer" counts, and blank
        // or whitespace names are skipped too. Screens are summed over every screen group, so
        // groups of 2 and 3 user screens give 5.
        return new ProjectArtifactCounts
        {
            UserDataObjects = module.DataObjects.Count(entity => !string.IsNullOrWhiteSpace(entity.Name) && !entity.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase)),
            DataQueries = module.DataQueries.Count(query => !string.IsNullOrWhiteSpace(query.Name) && !query.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase)),
            Wizards = module.Wizards.Count(wizard => !string.IsNullOrWhiteSpace(wizard.Name) && !wizard.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase)),
            Screens = module.ScreenGroups.Sum(group => group.Screens.Count(screen => !string.IsNullOrWhiteSpace(screen.Name) && !screen.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase)))
        };
    }
}

/// <summary>
/// One entity of a batch request. Name defaults to empty rather than null when the JSON omits it.
/// </summary>
internal sealed class EntityDefinition
{
    [System.Text.Json.Serialization.JsonPropertyName("name")]
    public string Name { get; set; } = string.Empty;

    [System.Text.Json.Serialization.JsonPropertyName("displayName")]
    public string? DisplayName { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("group")]
    public string? Group { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("groupDisplayName")]
    public string? GroupDisplayName { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("domainType")]
    public string? DomainType { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("fields")]
    public List<FieldDefinition> Fields { get; set; } = new();

    /// <summary>
    /// Both audit lists stay null when the JSON omits them, which keeps an omitted list apart from
    /// an empty one.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("auditChildren")]
    public List<string>? AuditChildren { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("auditFields")]
    public List<string>? AuditFields { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("auditAllEligibleFields")]
    public bool AuditAllEligibleFields { get; set; }
}

internal sealed class FieldDefinition
{
    [System.Text.Json.Serialization.JsonPropertyName("name")]
    public string Name { get; set; } = string.Empty;

    [System.Text.Json.Serialization.JsonPropertyName("displayName")]
    public string? DisplayName { get; set; }

    /// <summary>
    /// When the JSON gives no type, the field is treated as "string".
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("type")]
    public string Type { get; set; } = "string";

    [System.Text.Json.Serialization.JsonPropertyName("domainType")]
    public string? DomainType { get; set; }

    [System.Text.Json.Serialization.JsonPropertyName("required")]
    public bool Required { get; set; }

    /// <summary>
    /// Nullable so that an absent value (null) can be told apart from an explicit false.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("audit")]
    public bool? Audit { get; set; }
}

/// <summary>
/// When omitted in the JSON, the parent side defaults to "Id" and both navigation flags to true.
/// ChildField defaults to empty, so a relation without it names no child field.
/// </summary>
internal sealed class RelationDefinition
{
    [System.Text.Json.Serialization.JsonPropertyName("parentEntity")]
    public string ParentEntity { get; set; } = string.Empty;

    [System.Text.Json.Serialization.JsonPropertyName("childEntity")]
    public string ChildEntity { get; set; } = string.Empty;

    [System.Text.Json.Serialization.JsonPropertyName("parentField")]
    public string ParentField { get; set; } = "Id";

    [System.Text.Json.Serialization.JsonPropertyName("childField")]
    public string ChildField { get; set; } = string.Empty;

    [System.Text.Json.Serialization.JsonPropertyName("createNavToParent")]
    public bool CreateNavToParent { get; set; } = true;

    [System.Text.Json.Serialization.JsonPropertyName("createNavToChild")]
    public bool CreateNavToChild { get; set; } = true;
}

/// <summary>
/// Immutable once built. The optional names stay null when the caller does not supply them.
/// </summary>
internal sealed class LookupFieldConversionRequest
{
    public LookupFieldConversionRequest(string entityName, string lookupEntityName, string? legacyFieldName = null, string? childFieldName = null, string? displayName = null, string? groupName = null)
    {
        EntityName = entityName;
        LookupEntityName = lookupEntityName;
        LegacyFieldName = legacyFieldName;
        ChildFieldName = childFieldName;
        DisplayName = displayName;
        GroupName = groupName;
    }

    public string EntityName { get; }
    public string LookupEntityName { get; }
    public string? LegacyFieldName { get; }
    public string? ChildFieldName { get; }
    public string? DisplayName { get; }
    public string? GroupName { get; }
}

/// <summary>
/// Unlike the request, ChildFieldName here is non-nullable, so a successful conversion always
/// reports the child field it used. RemovedLegacyField tells whether the old field was taken out.
/// </summary>
internal sealed class LookupFieldConversionResult
{
    public LookupFieldConversionResult(string entityName, string lookupEntityName, string childFieldName, bool removedLegacyField)
    {
        EntityName = entityName;
        LookupEntityName = lookupEntityName;
        ChildFieldName = childFieldName;
        RemovedLegacyField = removedLegacyField;
    }

    public string EntityName { get; }
    public string LookupEntityName { get; }
    public string ChildFieldName { get; }
    public bool RemovedLegacyField { get; }
}

/// <summary>
/// LookupEntityName and LegacyFieldName may be null, so a failure can be reported before either
/// name is known. ErrorCode and Message are required, while Details is an untyped optional payload.
/// </summary>
internal sealed class LookupFieldConversionFailure
{
    public LookupFieldConversionFailure(string entityName, string? lookupEntityName, string? legacyFieldName, string errorCode, string message, object? details)
    {
        EntityName = entityName;
        LookupEntityName = lookupEntityName;
        LegacyFieldName = legacyFieldName;
        ErrorCode = errorCode;
        Message = message;
        Details = details;
    }

    public string EntityName { get; }
    public string? LookupEntityName { get; }
    public string? LegacyFieldName { get; }
    public string ErrorCode { get; }
    public string Message { get; }
    public object? Details { get; }
}
