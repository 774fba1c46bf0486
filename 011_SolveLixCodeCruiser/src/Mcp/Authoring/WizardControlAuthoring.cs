/*
 * Builds wizard controls bound to entity fields for MCP tools and checks that a control is
 * complete enough to resolve. CreateBoundControl finds the field on the wizard's entity model and
 * normalizes the requested control type for enum fields. It then takes one of three paths: a combo
 * lookup for forced or id-like fields, a template picked by its JSON name, or the control set
 * holder's default for the field. Combo lookups derive an entity key from the field name and score
 * the module's entities against it. Every failure is raised as a McpToolException carrying a code
 * and a details object.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal static class WizardControlAuthoring
{
    /// <summary>
    /// A single static control set source, shared by the template table and by all three creation
    /// paths.
    /// </summary>
    private static readonly IControlSetHolder ControlSetHolder = ResourceControlSetHolder.Instance;

    /// <summary>
    /// Keys match case-insensitively, so "ComboBox" finds "comboBox". The first six entries read
    /// fixed properties of the control set; the rest search its templates with a predicate and
    /// yield null when none matches.
    /// </summary>
    private static readonly Dictionary<string, Func<IControlSet, IControlTemplate>> TemplateByJsonName =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["text"] = static s => s.TextBoxControl,
            ["comboBox"] = static s => s.ComboboxControl,
            ["status"] = static s => s.StatusControl,
            ["numeric"] = static s => s.NumericControl,
            ["date"] = static s => s.DateTimeControl,
            ["check"] = static s => s.CheckControl,
            ["multilineText"] = static s =>
                FindTemplate(s, c => c.IsMultiLineControl),
            ["currency"] = static s =>
                FindTemplate(s, c => c.IsCurrencyEditorControl),
            ["percent"] = static s =>
                FindTemplate(s, c => string.Equals(c.Name, "CcPercentEditor", StringComparison.Ordinal)),
            ["fileUploader"] = static s =>
                FindTemplate(s, c => c.IsFileUploader),
            ["fileLink"] = static s =>
                FindTemplate(s, c => c.IsLinkLabel),
        };

    /// <summary>
    /// Non-throwing twin of EnsureResolvable that applies the same four checks.
    /// </summary>
    public static bool IsResolvable(PropertyControl? control)
        => control is not null
           && control.ControlGuid != Guid.Empty
           && control.Properties is not null
           && control.Member is not null;

    /// <summary>
    /// Checks run in a fixed order and the first failure wins, so a control lacking both a template
    /// id and properties reports the template error. When fieldName is given, it overrides the
    /// bound member's name in the error details.
    /// </summary>
    public static void EnsureResolvable(PropertyControl? control, string? fieldName = null)
    {
        if (control is null)
        {
            throw new McpToolException("WizardControlInvalid", "Wizard control is null.");
        }

        if (control.ControlGuid == Guid.Empty)
        {
            throw new McpToolException(
                "WizardControlTemplateNotFound",
                "Wizard control has no resolvable template. Use cc_add_wizard_control with a valid entity field.",
                new
                {
                    FieldName = fieldName ?? control.Member?.Member?.Name,
                    ControlGuid = control.ControlGuid,
                });
        }

        if (control.Properties is null)
        {
            throw new McpToolException(
                "WizardControlPropertiesMissing",
                "Wizard control template was selected but properties were not initialized.",
                new
                {
                    FieldName = fieldName ?? control.Member?.Member?.Name,
                    ControlGuid = control.ControlGuid,
                });
        }

        if (control.Member is null)
        {
            throw new McpToolException(
                "WizardControlBindingMissing",
                "Wizard control is not bound to an entity field.",
                new { FieldName = fieldName });
        }
    }

    public static PropertyControl CreateBoundControl(
        Module module,
        Wizard wizard,
        string fieldName,
        IControlPropertiesService controlPropertiesService,
        string? controlType,
        bool forceComboLookup,
        bool isReadOnly)
    {
        // The wizard's model must be an entity; any other model, or none, stops here before the
        // field lookup.
        if (wizard.Model is not IDataObject entity)
        {
            throw new McpToolException(
                "WizardModelMissing",
                $"Wizard '{wizard.Name}' has no entity model. Set wizard model before adding controls.",
                new { Wizard = wizard.Name });
        }

        // Field names match case-insensitively, and the first match wins.
        var field = entity.GetDomainFields()
            .FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        if (field is null)
        {
            throw new McpToolException(
                "EntityFieldNotFound",
                $"Field '{fieldName}' was not found on entity '{entity.Name}'.",
                new { Wizard = wizard.Name, Entity = entity.Name, Field = fieldName });
        }

        var typeManager = module.GetTypesManager();
        // This runs before the branch below, so an enum field with forceComboLookup fails here. An
        // enum field asking for "comboBox" or "numeric" is turned into "status".
        controlType = NormalizeControlTypeForField(controlType, field, typeManager, forceComboLookup);
        var controlSet = ControlSetHolder.ControlSet;

        PropertyControl property;
        // Any field name containing "Id" as a separate word part (except "Id" itself) becomes a
        // combo lookup, and any controlType passed in is ignored.
        if (forceComboLookup || IsForeignKeyField(field.Name))
        {
            property = CreateComboLookupControl(
                module,
                entity,
                field,
                controlPropertiesService,
                typeManager);
        }
        else if (!string.IsNullOrWhiteSpace(controlType))
        {
            // A null template from either lookup is reported as an unknown type. The supported
            // names listed in the message are only the table keys, not the fallback JsonNames.
            var template = ResolveTemplateByJsonName(controlSet, controlType);
            if (template is null)
            {
                throw new McpToolException(
                    "WizardControlTemplateNotFound",
                    $"Control type '{controlType}' is unknown. Supported: {string.Join(", ", TemplateByJsonName.Keys.OrderBy(x => x))}.",
                    new { ControlType = controlType, Field = fieldName });
            }

            property = template.CreatePropertyControl(new BindingMember(field), controlPropertiesService);
        }
        else
        {
            // With no control type, creation is left to the control set holder, given the field
            // and the type manager.
            property = ControlSetHolder.CreateWizardProperty(controlPropertiesService, field, typeManager);
        }

        // This only sets the flag; a false argument leaves whatever the creation path produced.
        if (isReadOnly)
        {
            property.IsReadOnly = true;
        }

        // Validating the finished control makes an incomplete template result fail here with a
        // specific code.
        EnsureResolvable(property, fieldName);
        return property;
    }

    public static IControlTemplate? ResolveTemplateByJsonName(
        IControlSet controlSet,
        string controlType)
    {
        // A table hit returns its result even when it is null, without trying the JsonName
        // fallback.
        if (TemplateByJsonName.TryGetValue(controlType, out var factory))
        {
            return factory(controlSet);
        }

        // Fallback: match a known template by its JsonName.
        return ControlTemplatesHelper.Controls.FirstOrDefault(c =>
            string.Equals(c.JsonName, controlType, StringComparison.OrdinalIgnoreCase));
    }

    private static PropertyControl CreateComboLookupControl(
        Module module,
        IDataObject entity,
        ITypedMember member,
        IControlPropertiesService controlPropertiesService,
        IDataTypeManager typeManager)
    {
        // This fails when the field name yields no key or when no entity name matches that key.
        var targetEntity = ResolveComboTargetEntity(module, member.Name);
        if (targetEntity is null)
        {
            throw new McpToolException(
                "WizardComboLookupTargetNotFound",
                $"Could not resolve lookup entity for field '{member.Name}'.",
                new { Entity = entity.Name, Field = member.Name });
        }

        return ControlSetHolder.CreateComboBoxWizardProperty(
            controlPropertiesService,
            member,
            typeManager,
            targetEntity);
    }

    public static IDataObject? ResolveComboTargetEntity(Module module, string propertyName)
    {
        // For example, "CustomerId" gives the key "Customer". A blank name gives an empty key, so
        // the method returns null.
        var key = ExtractEntityKey(propertyName);
        if (string.IsNullOrWhiteSpace(key))
        {
            return null;
        }

        // Entities that are null, unnamed or named with a "Sys" prefix (in any case) are never
        // candidates.
        return ResolveTargetEntity(
            module.GetAllDataObjects()
                .Where(d => d is not null && d.Name is not null && !d.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase))
                .Cast<IDataObject>(),
            key);
    }

    internal static string? NormalizeControlTypeForField(
        string? controlType,
        ITypedMember member,
        IDataTypeManager typeManager,
        bool forceComboLookup)
    {
        // Non-enum fields keep the requested type unchanged, including null.
        if (!typeManager.IsEnum(member.DataTypeKey))
        {
            return controlType;
        }

        if (forceComboLookup)
        {
            throw new McpToolException(
                "WizardEnumComboLookupUnsupported",
                $"Field '{member.Name}' is an enum and cannot use combo lookup. Use cc_add_wizard_control without controlType or with controlType 'status'.",
                new { Field = member.Name });
        }

        // For example, an enum field with controlType "numeric" or none comes back as "status",
        // while "text" is returned as given.
        if (string.IsNullOrWhiteSpace(controlType)
            || controlType.Equals("comboBox", StringComparison.OrdinalIgnoreCase)
            || controlType.Equals("status", StringComparison.OrdinalIgnoreCase)
            || controlType.Equals("numeric", StringComparison.OrdinalIgnoreCase))
        {
            return "status";
        }

        return controlType;
    }

    /// <summary>
    /// "Id" must stand as its own word part, so "ValidFrom", "Paid" or "Ideal" do not count as
    /// foreign keys. It returns false for null, blank and exactly "Id".
    /// </summary>
    internal static bool IsForeignKeyField(string? propertyName)
    {
        if (string.IsNullOrWhiteSpace(propertyName)
            || propertyName.Equals("Id", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return DomainGenerationService.IsIdFieldName(propertyName);
    }

    private static IControlTemplate? FindTemplate(
        IControlSet controlSet,
        Func<IControlTemplate, bool> predicate)
        => controlSet.ControlTemplates.FirstOrDefault(predicate);

    /// <summary>
    /// "CustomerId" becomes "Customer", and "CustomerIdRef" is cut at the last "Id" to "Customer".
    /// "IdCustomer" has its leading "Id" removed, giving "Customer", and "Customer" comes back
    /// unchanged. The checks ignore case, so "Paid" becomes "Pa".
    /// </summary>
    private static string? ExtractEntityKey(string? propertyName)
    {
        if (string.IsNullOrWhiteSpace(propertyName))
        {
            return string.Empty;
        }

        if (propertyName.EndsWith("Id", StringComparison.OrdinalIgnoreCase))
        {
            return propertyName.Substring(0, propertyName.Length - 2);
        }

        var idIndex = propertyName.LastIndexOf("Id", StringComparison.OrdinalIgnoreCase);
        if (idIndex > 0)
        {
            return propertyName.Substring(0, idIndex);
        }

        return RemoveIgnoreCase(propertyName, "Id");
    }

    /// <summary>
    /// The search restarts from the beginning after each removal, so removals can join new matches.
    /// For example, "IIdd" loses "Id" at index 1, leaving "Id", which is then removed too, giving
    /// "".
    /// </summary>
    private static string RemoveIgnoreCase(string source, string value)
    {
        if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value))
        {
            return source;
        }

        var index = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        while (index >= 0)
        {
            source = source.Remove(index, value.Length);
            index = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }

        return source;
    }

    private static IDataObject? ResolveTargetEntity(
        IEnumerable<IDataObject> candidates,
        string key)
    {
        // Names are compared as lower-cased copies. A name scores 3 when it equals the key, 2 when
        // it starts or ends with it, and 1 when it only contains it. Names with no match are
        // skipped, so null means nothing matched.
        var normalizedKey = key.ToLowerInvariant();
        IDataObject? best = null;
        var bestScore = 0;
        var bestLength = int.MaxValue;

        foreach (var candidate in candidates)
        {
            var name = candidate.Name ?? string.Empty;
            var normalizedName = name.ToLowerInvariant();

            var score = 0;
            if (normalizedName == normalizedKey)
            {
                score = 3;
            }
            else if (normalizedName.EndsWith(normalizedKey) || normalizedName.StartsWith(normalizedKey))
            {
                score = 2;
            }
            else if (normalizedName.Contains(normalizedKey))
            {
                score = 1;
            }

            if (score == 0)
            {
                continue;
            }

            // The higher score wins; on equal scores the shorter name wins, and an equal length
            // keeps the earlier candidate. For example, with key "order", "Order" scores 3 and
            // beats everything. Without it, "SalesOrder" (10 characters) and "OrderLine" (9) both
            // score 2, and "OrderLine" wins. "BackorderItem" scores only 1.
            if (score > bestScore || (score == bestScore && name.Length < bestLength))
            {
                best = candidate;
                bestScore = score;
                bestLength = name.Length;
            }
        }

        return best;
    }
}
