/*
 * Merges screen groups in a module that describe the same thing. MergeByNormalizedName joins
 * groups whose names normalize to the same identifier, and MergeUserManagementGroups joins all
 * groups recognized as user management under one fixed name. Both pick a keeper group, move the
 * other groups' screens into it through MergeScreens, and remove the other groups from
 * module.ScreenGroups. MergeScreens resolves screen name clashes by keeping the screen with more
 * bound grid and details properties.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Services.Generation;

public static class ScreenGroupDeduplicator
{
    public static void MergeByNormalizedName(Module module)
    {
        // ToList materializes the groupings before the loop below removes any group from
        // module.ScreenGroups.
        var duplicateSets = module.ScreenGroups
            .GroupBy(group => ImportedArtifactNaming.NormalizeGeneratedName(group.Name, "ScreenGroup"), StringComparer.OrdinalIgnoreCase)
            .Where(set => set.Count() > 1)
            .ToList();

        foreach (var duplicateSet in duplicateSets)
        {
            // The keeper has the most screens, then the shortest name, then the first name
            // alphabetically. For example, in one set a group named "1. Orders" and one named
            // "Orders", both with three screens, resolve to "Orders" by length.
            var keeper = duplicateSet
                .OrderByDescending(group => group.Screens.Count)
                .ThenBy(group => group.Name.Length)
                .ThenBy(group => group.Name, StringComparer.OrdinalIgnoreCase)
                .First();

            // The key is the normalized name of the first group encountered in the set, matched
            // under the case-insensitive comparer.
            keeper.Name = duplicateSet.Key;

            if (string.IsNullOrWhiteSpace(keeper.DisplayName))
            {
                keeper.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(
                    keeper.Name,
                    keeper.Name);
            }

            foreach (var duplicate in duplicateSet.Where(group => !ReferenceEquals(group, keeper)))
            {
                MergeScreens(keeper, duplicate);
                module.ScreenGroups.Remove(duplicate);
            }
        }
    }

    public static void MergeUserManagementGroups(Module module)
    {
        // A null module or an empty group list leaves the module unchanged.
        if (module?.ScreenGroups is null || module.ScreenGroups.Count == 0)
        {
            return;
        }

        var matchingGroups = module.ScreenGroups.Where(IsUserManagementGroup).ToList();

        // A single match is only renamed, since there is nothing to merge.
        if (matchingGroups.Count <= 1)
        {
            if (matchingGroups.Count == 1)
            {
                matchingGroups[0].Name = "UserManagement";
                matchingGroups[0].DisplayName = "User Management";
            }

            return;
        }

        // Ties on screen count prefer a group already named "UserManagement".
        var keeper = matchingGroups
            .OrderByDescending(group => group.Screens.Count)
            .ThenBy(group => string.Equals(group.Name, "UserManagement", StringComparison.OrdinalIgnoreCase) ? 0 : 1)
            .ThenBy(group => group.Name, StringComparer.OrdinalIgnoreCase)
            .First();

        keeper.Name = "UserManagement";
        keeper.DisplayName = "User Management";

        foreach (var duplicate in matchingGroups.Where(group => !ReferenceEquals(group, keeper)))
        {
            MergeScreens(keeper, duplicate);
            module.ScreenGroups.Remove(duplicate);
        }
    }

    private static bool IsUserManagementGroup(ScreenGroup group)
    {
        if (group is null)
        {
            return false;
        }

        if (string.Equals(group.Name, "UserManagement", StringComparison.OrdinalIgnoreCase)
            || string.Equals(group.Name, "UserManagementGroup", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (string.Equals(group.DisplayName, "User Management", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // A group also counts when it holds either role screen, whatever its name.
        return group.Screens.Any(screen =>
            string.Equals(screen.Name, "UserRoleScreen", StringComparison.OrdinalIgnoreCase)
            || string.Equals(screen.Name, "RolePermissionScreen", StringComparison.OrdinalIgnoreCase));
    }

    private static void MergeScreens(ScreenGroup keeper, ScreenGroup duplicate)
    {
        // Iterates a snapshot of the duplicate's screens, so the loop does not rely on that
        // collection staying unchanged while screens are added to the keeper.
        var duplicateScreens = duplicate.Screens.ToArray();

        foreach (var screen in duplicateScreens)
        {
            var existingScreen = keeper.Screens.FirstOrDefault(item => string.Equals(item.Name, screen.Name, StringComparison.OrdinalIgnoreCase));

            if (existingScreen is null)
            {
                keeper.Screens.Add(screen);
                continue;
            }

            // On a case-insensitive name clash, the duplicate's screen wins only with strictly
            // more bound fields, and a tie keeps the keeper's screen. A replacement is appended at
            // the end rather than placed in the old position.
            if (CountScreenBoundFields(screen) > CountScreenBoundFields(existingScreen))
            {
                keeper.Screens.Remove(existingScreen);
                keeper.Screens.Add(screen);
            }
        }
    }

    /// <summary>
    /// Sums property counts over grid and details blocks only, e.g. a grid with 4 and a details
    /// block with 3 give 7; any other block type adds 0.
    /// </summary>
    private static int CountScreenBoundFields(Screen screen)
    {
        return screen
            .GetBlockRegions()
            .Sum(region => region.ScreenBlock switch
            {
                GridScreenBlock gridBlock => gridBlock.Properties.Count,
                DetailsScreenBlock detailsBlock => detailsBlock.Properties.Count,
                _ => 0
            });
    }
}
