/*
 * Cleans up a module after reload. It repairs the section mirror folders, merges domain entity
 * groups of the same name, drops duplicate enums, merges the user management screen groups, and
 * renames screens still called after an entity plus "Screen". The screen lookup and name
 * normalisation helpers are public and are also used by the renaming step. All name comparisons
 * ignore case.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Ensures module tree folders (SectionMirrors) match tree model entities after reload.
/// </summary>
internal static class McpTreeFolderRepair
{
    /// <summary>
    /// The steps run in this order; the screen renaming comes last, after the screen group step.
    /// </summary>
    public static void RepairModuleTreeFolders(Module module)
    {
        ModuleTreeFolderRepair.RepairSectionMirrorFolders(module);
        RemoveDuplicateDomainEntityGroups(module);
        RemoveDuplicateEnumsByName(module);
        ScreenGroupDeduplicator.MergeUserManagementGroups(module);
        RepairMisnamedEntityScreens(module);
    }

    public static Screen FindScreenForEntity(Module module, string entityName)
    {
        if (string.IsNullOrWhiteSpace(entityName))
        {
            return null;
        }

        // Collects screens from all groups whose name is the entity name or the entity name plus
        // "Screen".
        var allScreens = module.ScreenGroups
            .SelectMany(group => group.Screens)
            .Where(screen => string.Equals(screen.Name, entityName, System.StringComparison.OrdinalIgnoreCase) ||
                               string.Equals(screen.Name, entityName + "Screen", System.StringComparison.OrdinalIgnoreCase))
            .ToArray();

        // An exact name wins: with screens "EmployeeScreen" and "Employee" it returns "Employee";
        // with only "EmployeeScreen" it returns that.
        return allScreens.FirstOrDefault(screen => string.Equals(screen.Name, entityName, System.StringComparison.OrdinalIgnoreCase))
               ?? allScreens.FirstOrDefault();
    }

    /// <summary>
    /// Maps legacy names like <c>EmployeeScreen</c> to entity <c>Employee</c> when that entity exists.
    /// </summary>
    public static string NormalizeEntityScreenName(string screenName, Module module)
    {
        if (string.IsNullOrWhiteSpace(screenName))
        {
            return screenName;
        }

        // The length check leaves a screen named just "Screen" alone instead of mapping it to an
        // empty name.
        if (screenName.EndsWith("Screen", System.StringComparison.OrdinalIgnoreCase) &&
            screenName.Length > "Screen".Length)
        {
            var entityName = screenName.Substring(0, screenName.Length - "Screen".Length);
            if (module.DataObjects.Any(entity =>
                    string.Equals(entity.Name, entityName, System.StringComparison.OrdinalIgnoreCase)))
            {
                return entityName;
            }
        }

        return screenName;
    }

    private static void RepairMisnamedEntityScreens(Module module)
    {
        foreach (var group in module.ScreenGroups)
        {
            // Iterates a copy because screens can be removed from the group inside the loop.
            foreach (var screen in group.Screens.ToArray())
            {
                var normalizedName =
                    NormalizeEntityScreenName(screen.Name, module);
                if (string.Equals(normalizedName, screen.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // The lookup can return this very screen, through the "Screen" suffix match. When
                // another screen already has the entity's name, this one is removed instead of
                // renamed. With "Employee" and "EmployeeScreen" both present, "EmployeeScreen" is
                // removed.
                var existing = FindScreenForEntity(module, normalizedName);
                if (existing is not null && !ReferenceEquals(existing, screen))
                {
                    group.Screens.Remove(screen);
                    continue;
                }

                screen.Name = normalizedName;
                // The display name is replaced only when it is empty or equals the new name plus
                // "Screen"; it takes the entity's display name, or else the name.
                if (string.Equals(screen.DisplayName, screen.Name + "Screen", System.StringComparison.OrdinalIgnoreCase) ||
                    string.IsNullOrWhiteSpace(screen.DisplayName))
                {
                    var matchingEntity = module.DataObjects.FirstOrDefault(entity =>
                        string.Equals(entity.Name, normalizedName, System.StringComparison.OrdinalIgnoreCase));
                    screen.DisplayName = matchingEntity?.DisplayName ?? normalizedName;
                }
            }
        }
    }

    private static void RemoveDuplicateDomainEntityGroups(Module module)
    {
        var groups = module.DomainEntityGroups.Groups;
        var seenNames = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        foreach (var group in groups.ToArray())
        {
            // Unnamed groups are never merged.
            if (string.IsNullOrWhiteSpace(group.Name))
            {
                continue;
            }

            if (seenNames.Add(group.Name))
            {
                continue;
            }

            // Because the list is walked in order, the keeper is the earliest group with that
            // name: for "Sales" then "SALES", "SALES" is merged into "Sales".
            var keeper = groups.FirstOrDefault(g =>
                string.Equals(g.Name, group.Name, System.StringComparison.OrdinalIgnoreCase) &&
                !ReferenceEquals(g, group));
            if (keeper is null)
            {
                continue;
            }

            // Entities pointing at the duplicate are moved to the keeper before the duplicate is
            // removed, so none keeps a reference to a removed group.
            foreach (var entity in module.DataObjects)
            {
                if (ReferenceEquals(entity.DomainGroup, group))
                {
                    entity.DomainGroup = keeper;
                }
            }

            groups.Remove(group);
        }
    }

    private static void RemoveDuplicateEnumsByName(Module module)
    {
        // GroupBy reads the whole list before yielding the first group, so removing from
        // module.Enums inside the loop does not change the groups visited.
        foreach (var enumGroup in module.Enums.GroupBy(
                     enumType => enumType.Name,
                     System.StringComparer.OrdinalIgnoreCase))
        {
            var enums = enumGroup.ToArray();
            if (enums.Length <= 1)
            {
                continue;
            }

            // The first system enum is kept. Otherwise the stable sort puts the first non-hidden
            // enum first, so [hidden X, plain X] keeps the plain one; if all are hidden, the first
            // is kept.
            var keeper = enums.FirstOrDefault(enumType => enumType.IsSystem) 
                         ?? enums.OrderBy(enumType => enumType.IsSystemHidden ? 1 : 0).First();

            foreach (var duplicate in enums.Where(enumType => !ReferenceEquals(enumType, keeper)))
            {
                module.Enums.Remove(duplicate);
            }
        }
    }
}
