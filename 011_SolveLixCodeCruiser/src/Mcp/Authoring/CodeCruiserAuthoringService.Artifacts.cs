/*
 * Finds or creates design artifacts inside a module: screens, wizards with their pages and
 * controls, screen groups, enums and their members, custom types and fields, global permissions,
 * and server action services and actions. Each public method first searches the relevant
 * collection by case-insensitive name and returns a match if there is one, in some cases after
 * repairing or repopulating it; otherwise it builds the artifact and appends it to its parent
 * collection. Screen creation depends on the named query and wizard already being in the module
 * and places the screen through EnsureScreenGroup. Enum members get their stored value from
 * CoerceEnumMemberValue, which falls back to NextEnumOrdinal to auto-number.
 */
using System;
using System.Globalization;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// In-process authoring API for the CodeCruiser MCP server.
/// Creates or reuses screens, wizards, wizard pages and controls, screen groups,
/// enums, custom types, permissions and server actions.
/// </summary>
internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    // ── Screen ────────────────────────────────────────────────────────────

    public Screen CreateGridDetailsScreen(
        Module module,
        string screenName,
        string queryName,
        string wizardName,
        string groupName)
    {
        // Naming rules run before any lookup or mutation, so names are checked before the module
        // is read or changed; the group name is the only optional one.
        McpArtifactNamingRules.RequireAsciiIdentifier(screenName, "screen.name");
        McpArtifactNamingRules.RequireAsciiIdentifier(queryName, "query.name");
        McpArtifactNamingRules.RequireAsciiIdentifier(wizardName, "wizard.name");
        McpArtifactNamingRules.RequireAsciiIdentifierOptional(groupName, "screen.group");

        // The first case-insensitive match wins; a missing query or wizard throws before anything
        // in the module is changed.
        var query = module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new McpToolException("QueryNotFound", $"Query '{queryName}' not found.", new { queryName });

        var wizardArtifact = module.Wizards.FirstOrDefault(w => string.Equals(w.Name, wizardName, StringComparison.OrdinalIgnoreCase))
                             ?? throw new McpToolException("WizardNotFound", $"Wizard '{wizardName}' not found.", new { wizardName });

        // The query's primary entity is preferred; the wizard model is used only if it is an
        // IDataObject, otherwise the entity stays null.
        var entity = query.PrimaryEntity ?? (wizardArtifact.Model as SolveLix.CodeCruiser.Data.Contracts.DataObjects.IDataObject);
        // An explicit group name is used unless it is blank or a generic default; otherwise the
        // group is derived from the entity, or from the screen name when there is no entity.
        var resolvedGroup = !string.IsNullOrWhiteSpace(groupName)
                            && !IncrementalScreenGroupResolver.IsGenericDefaultGroup(groupName)
            ? groupName
            : entity is not null ? IncrementalScreenGroupResolver.ResolveScreenGroupForEntity(module, entity) : IncrementalScreenGroupResolver.ResolveEntityGroup(module, screenName, groupName, null);

        var group = EnsureScreenGroup(module, resolvedGroup);

        // The screen is looked up only inside the resolved group, so a same-named screen in
        // another group is not found and a second one is created here.
        var existing = group.Screens.FirstOrDefault(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            // A reused screen keeps its content unless it is effectively empty, in which case it
            // is rebuilt from the query; it is returned even when no primary entity could be
            // found.
            EnsureQueryFieldsForScreen(module, query);
            if (IsEffectivelyEmptyScreen(existing))
            {
                RebuildScreenContentFromQuery(module, existing, query);
            }

            return existing;
        }

        // The primary entity is required only when a new screen is built.
        if (entity is null)
        {
            throw new McpToolException(
                "PrimaryEntityMissing",
                $"Query '{queryName}' has no primary entity for screen '{screenName}'.",
                new { queryName, wizardName, screenName });
        }

        // Writes the wizard's entity back into the query only when the query had none, so later
        // screens built on this query see it.
        query.PrimaryEntity ??= entity;

        var screen = new Screen
        {
            Name = screenName,
            DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(null, screenName)
        };

        // Query fields are ensured before content generation so the generated content can bind to
        // them.
        EnsureQueryFieldsForScreen(module, query);
        var content = _domainGenerationService.CreateScreenContent(query, module);
        screen.Content.Children.Add(content);
        ScreenCrudActionAuthoring.RepairScreen(module, screen);

        // Fallback for when generation plus CRUD repair still produced no usable content.
        if (IsEffectivelyEmptyScreen(screen))
        {
            RebuildScreenContentFromQuery(module, screen, query);
        }

        // The screen joins its group only after its content is built, so an exception above leaves
        // the group unchanged.
        group.Screens.Add(screen);
        return screen;
    }

    // ── Wizard ────────────────────────────────────────────────────────────

    public Wizard CreateWizard(Module module, string wizardName, string entityName)
    {
        McpArtifactNamingRules.RequireAsciiIdentifier(wizardName, "wizard.name");
        McpArtifactNamingRules.RequireAsciiIdentifier(entityName, "wizard.entityName");

        // Non-system entities of unknown domain type are promoted to Entity; this change also
        // happens when the wizard already exists.
        var domainEntity = DescribeEntity(module, entityName);
        if (!domainEntity.IsSystem && domainEntity.DomainType == SolveLix.CodeCruiser.Data.Contracts.Domain.DomainEntityType.Unknown)
        {
            domainEntity.DomainType = SolveLix.CodeCruiser.Data.Contracts.Domain.DomainEntityType.Entity;
        }

        var existing = module.Wizards.FirstOrDefault(w => string.Equals(w.Name, wizardName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            // An existing wizard has its pages repopulated on every call rather than being
            // returned untouched.
            _domainGenerationService.PopulateWizardPages(module, existing);
            return existing;
        }

        var wizard = new Wizard(domainEntity) { Name = wizardName };
        _domainGenerationService.PopulateWizardPages(module, wizard);
        module.Wizards.Add(wizard);
        return wizard;
    }

    public StepWizardPage AddWizardPage(Wizard wizard, string pageName, string title)
    {
        // Only StepWizardPage items are matched; an existing page keeps its old title even if a
        // different one is passed.
        var existing = wizard.Items.OfType<StepWizardPage>().FirstOrDefault(p => string.Equals(p.Name, pageName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        // The same title is used for both the display name and the banner.
        var page = new StepWizardPage
        {
            Name = pageName,
            DisplayName = title,
            BannerTitle = title
        };
        wizard.Items.Add(page);
        return page;
    }

    public PropertyControl AddWizardControl(Module module, Wizard wizard, StepWizardPage page, string fieldName, bool isReadOnly = false, string? controlType = null, bool forceComboLookup = false)
    {
        var existing = page.Controls.FirstOrDefault(c => string.Equals(c.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            // An existing control is kept only when it still resolves and no combo lookup is
            // forced; controlType is then ignored, and isReadOnly can only turn read-only on,
            // never off.
            if (!forceComboLookup
                && WizardControlAuthoring.IsResolvable(existing))
            {
                if (isReadOnly)
                {
                    existing.IsReadOnly = true;
                }

                return existing;
            }

            // A stale or forced control is removed and rebuilt, so the replacement is appended at
            // the end of the page and its position changes.
            page.Controls.Remove(existing);
        }

        var control = WizardControlAuthoring.CreateBoundControl(
            module,
            wizard,
            fieldName,
            _controlPropertiesService,
            controlType,
            forceComboLookup,
            isReadOnly);
        page.Controls.Add(control);
        return control;
    }

    // ── ScreenGroup ───────────────────────────────────────────────────────

    public ScreenGroup EnsureScreenGroup(Module module, string groupName, string? displayNameOverride = null)
    {
        // A non-blank override is trimmed and becomes the caption; otherwise the raw group name
        // doubles as the caption.
        var localizedCaption = !string.IsNullOrWhiteSpace(displayNameOverride)
            ? displayNameOverride.Trim()
            : groupName;

        // Canonical default group — reuse the existing one.
        if (string.Equals(localizedCaption, "User Management", StringComparison.OrdinalIgnoreCase)
            || string.Equals(groupName, "UserManagement", StringComparison.OrdinalIgnoreCase)
            || string.Equals(groupName, "UserManagementGroup", StringComparison.OrdinalIgnoreCase))
        {
            var canonical = module.ScreenGroups.FirstOrDefault(g =>
                string.Equals(g.Name, "UserManagement", StringComparison.OrdinalIgnoreCase)
                || string.Equals(g.DisplayName, "User Management", StringComparison.OrdinalIgnoreCase));
            if (canonical is not null)
            {
                canonical.Name = "UserManagement";
                canonical.DisplayName = "User Management";
                return canonical;
            }

            // When no such group exists, the fixed names flow into the normal create path below.
            groupName = "UserManagement";
            localizedCaption = "User Management";
        }

        // Names containing non-ASCII letters are transliterated to an ASCII identifier; other
        // names are normalized as generated names, with ScreenGroup as the fallback in both cases.
        var normalizedName = McpArtifactNamingRules.ContainsNonAsciiLetter(groupName)
            ? McpArtifactNamingRules.ToAsciiTechnicalIdentifier(groupName, fallbackName: "ScreenGroup")
            : ImportedArtifactNaming.NormalizeGeneratedName(groupName, fallbackName: "ScreenGroup");
        McpArtifactNamingRules.RequireAsciiIdentifier(normalizedName, "screenGroup.name");

        var displayName = McpArtifactNamingRules.NormalizeUserDisplayName(localizedCaption, normalizedName);

        // A group matches by raw or normalized name or by any of three display captions, so a
        // group whose caption equals the requested name is reused even though its Name differs.
        var group = module.ScreenGroups.FirstOrDefault(g =>
            string.Equals(g.Name, normalizedName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(g.Name, groupName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(ImportedArtifactNaming.NormalizeGeneratedName(g.Name, fallbackName: "ScreenGroup"), normalizedName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(g.DisplayName, groupName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(g.DisplayName, localizedCaption, StringComparison.OrdinalIgnoreCase)
            || string.Equals(g.DisplayName, displayName, StringComparison.OrdinalIgnoreCase));
        if (group is not null)
        {
            // A reused group's Name is overwritten with the normalized form; its caption is
            // replaced only if blank, equal to the name, or when the new caption contains
            // non-ASCII letters.
            group.Name = normalizedName;
            if (string.IsNullOrWhiteSpace(group.DisplayName)
                || string.Equals(group.DisplayName, group.Name, StringComparison.OrdinalIgnoreCase)
                || McpArtifactNamingRules.ContainsNonAsciiLetter(localizedCaption))
            {
                group.DisplayName = displayName;
            }

            return group;
        }

        // New groups use the display name as their description as well.
        group = new ScreenGroup
        {
            Name = normalizedName,
            DisplayName = displayName,
            Description = displayName
        };
        module.ScreenGroups.Add(group);
        return group;
    }

    // ── Enum ──────────────────────────────────────────────────────────────

    public EnumType CreateEnum(Module module, string enumName, string baseType = "int")
    {
        McpArtifactNamingRules.RequireAsciiIdentifier(enumName, "enum.name");
        // The existing enum is returned before the protection check, and its base type is not
        // compared with baseType.
        var existing = module.Enums.FirstOrDefault(e => string.Equals(e.Name, enumName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        if (ShouldSkipProtectedEnum(module, enumName))
        {
            // Only a new enum that ShouldSkipProtectedEnum flags is refused.
            throw new McpToolException("SystemEnumProtected",
                $"Enum '{enumName}' is a protected system type and cannot be recreated via MCP.",
                new { enumName });
        }

        var enumType = new EnumType
        {
            Name = enumName,
            BaseDataTypeKey = McpDataTypeResolver.Resolve(module, baseType)
        };

        module.Enums.Add(enumType);
        return enumType;
    }

    public EnumTypeValue AddEnumMember(EnumType enumType, string name, object? value, byte[]? color = null)
    {
        McpArtifactNamingRules.RequireAsciiIdentifier(name, "enumMember.name");
        var existing = enumType.Values.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            // Color is applied only when exactly three bytes are given; other lengths are ignored
            // here and give a null color on new members. An existing member's value is never
            // changed.
            if (color is not null && color.Length == 3)
            {
                existing.Color = color;
            }
            return existing;
        }

        var coercedValue = CoerceEnumMemberValue(enumType, name, value);

        var member = new EnumTypeValue
        {
            Name = name,
            Value = new SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs.ConstantInputValue(
                new DataTypeHandle(enumType.BaseDataTypeKey, false, false),
                coercedValue),
            Color = color is not null && color.Length == 3 ? color : null
        };
        enumType.Values.Add(member);
        return member;
    }

    private static object CoerceEnumMemberValue(EnumType enumType, string memberName, object? value)
    {
        // For enums whose base type is not one of these eight integral types, the value passes
        // through and null becomes the int 0.
        if (enumType.BaseDataTypeKey != DataTypeGuids.Int
            && enumType.BaseDataTypeKey != DataTypeGuids.Long
            && enumType.BaseDataTypeKey != DataTypeGuids.Short
            && enumType.BaseDataTypeKey != DataTypeGuids.Byte
            && enumType.BaseDataTypeKey != DataTypeGuids.SByte
            && enumType.BaseDataTypeKey != DataTypeGuids.UInt
            && enumType.BaseDataTypeKey != DataTypeGuids.ULong
            && enumType.BaseDataTypeKey != DataTypeGuids.UShort)
        {
            return value ?? 0;
        }

        if (value is null)
        {
            // A null value auto-numbers from the existing members.
            return NextEnumOrdinal(enumType);
        }

        // Convert.ToInt64 throws OverflowException for a ulong above long.MaxValue.
        if (value is byte or sbyte or short or ushort or int or uint or long or ulong)
        {
            return Convert.ToInt64(value);
        }

        if (value is float or double or decimal)
        {
            // Fractions round to the nearest integer with ties to even, so 2.5 becomes 2 and 3.5
            // becomes 4; values outside the long range throw OverflowException.
            return Convert.ToInt64(value);
        }

        if (value is string text)
        {
            var trimmed = text.Trim();
            // A blank string or one equal to the member name auto-numbers; for example, member
            // Active with value "Active" gets the next ordinal.
            if (string.IsNullOrWhiteSpace(trimmed) || string.Equals(trimmed, memberName, StringComparison.OrdinalIgnoreCase))
            {
                return NextEnumOrdinal(enumType);
            }

            // Invariant parsing accepts surrounding white space and a leading sign, so " -3"
            // becomes -3 regardless of the current culture.
            if (long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed))
            {
                return parsed;
            }

            throw new McpToolException(
                "InvalidEnumMemberValue",
                $"Enum member '{memberName}' value must be an integer for int-backed enums (got '{text}'). Pass 0, 1, 2… or omit value to auto-assign.",
                new { enumName = enumType.Name, memberName, rawValue = text });
        }

        // Any other value type, such as bool, is rejected for integral enums.
        throw new McpToolException(
            "InvalidEnumMemberValue",
            $"Enum member '{memberName}' value type '{value.GetType().Name}' is not valid for an int-backed enum.",
            new { enumName = enumType.Name, memberName });
    }

    private static long NextEnumOrdinal(EnumType enumType)
    {
        // The result is one past the largest convertible ordinal, never below 0: members 0, 5 and
        // 2 give 6; no members or only negative values give 0.
        long next = 0;
        foreach (var member in enumType.Values)
        {
            var raw = member.Value?.Value;
            if (raw is null)
            {
                continue;
            }

            // Values that Convert.ToInt64 cannot convert are skipped so that one odd literal does
            // not block numbering.
            try
            {
                var ordinal = Convert.ToInt64(raw);
                if (ordinal >= next)
                {
                    next = ordinal + 1;
                }
            }
            catch
            {
                // ignore non-ordinal literals
            }
        }

        return next;
    }

    // ── Custom type ───────────────────────────────────────────────────────

    public CustomType CreateCustomType(Module module, string name, string? baseType = null)
    {
        // The name is not validated here, and an existing type keeps its base type whatever is
        // passed.
        var existing = module.CustomTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        var type = new CustomType
        {
            Name = name,
            BaseDataTypeKey = string.IsNullOrWhiteSpace(baseType)
                ? null
                : McpDataTypeResolver.Resolve(module, baseType)
        };

        module.CustomTypes.Add(type);
        return type;
    }

    public CustomTypeProperty AddCustomTypeField(Module module, CustomType type, string fieldName, string dataType)
    {
        var existing = type.Properties.FirstOrDefault(p => string.Equals(p.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        // Each field resolves its own data type; an existing field keeps its original type.
        var prop = new CustomTypeProperty(fieldName, new DataTypeHandle(McpDataTypeResolver.Resolve(module, dataType), false, false));
        type.Properties.Add(prop);
        return prop;
    }

    // ── Global permission ─────────────────────────────────────────────────

    public UserGlobalPermission CreatePermission(Module module, string name, string? displayName = null)
    {
        // Only UserGlobalPermission entries are searched, so a same-named permission of another
        // kind does not prevent creating this one.
        var existing = module.GlobalPermissions.Permissions
            .OfType<UserGlobalPermission>()
            .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        // Without a display name, the technical name fills both the display name and the
        // description.
        var permission = new UserGlobalPermission
        {
            Name = name,
            DisplayName = displayName ?? name,
            Description = displayName ?? name
        };

        module.GlobalPermissions.Permissions.Add(permission);
        return permission;
    }

    public ServerActionImplementationService CreateServerActionService(Module module, string serviceName)
    {
        // Service names are matched case-insensitively and are not validated before a new service
        // is added.
        var existing = module.ServerActionServices.FirstOrDefault(s => string.Equals(s.Name, serviceName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        var service = new ServerActionImplementationService { Name = serviceName };
        module.ServerActionServices.Add(service);
        return service;
    }

    public ServerActionImplementation CreateServerAction(ServerActionImplementationService service, string actionName, string? title = null)
    {
        var existing = service.Implementations.FirstOrDefault(a => string.Equals(a.Name, actionName, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        var action = new ServerActionImplementation
        {
            Name = actionName,
            DisplayName = title ?? actionName
        };
        // Only newly created actions are marked MCP-enabled; an existing action is returned with
        // its flag as it was.
        action.McpEnabled = true;

        service.Implementations.Add(action);
        return action;
    }
}
