/*
 * Cleans up a module's folder tree. It drops mirror and System entries from module.Folders, passes
 * each artifact collection to FlattenArtifacts, forces system data objects and enums back under a
 * single System folder, and finally removes blank and duplicate folder entries.
 * RepairSectionMirrorFolders is the entry point and runs these steps in a fixed order, with
 * deduplication last so it sees the list after the removals. NormalizeArtifactTreePath does the
 * path rewriting for system items, and mirror detection and stripping are delegated to
 * TreeSectionMirrorPaths.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Workflows;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Removes section mirror folders and repairs <c>RelativeTreePath</c> values that still referenced them.
    /// </summary>
    public static partial class ModuleTreeFolderRepair
    {
        public static void RepairSectionMirrorFolders(Module module)
        {
            // Folder removal comes first. The two System repair steps run after
            // FlattenSectionMirrorArtifactPaths, so the paths they write for system data objects
            // and enums are the final ones.
            RemoveSectionMirrorFolderDefinitions(module);
            FlattenSectionMirrorArtifactPaths(module);
            RepairSystemEntityTreePaths(module);
            RepairSystemEnumTreePaths(module);
            RemoveDuplicateFolderDefinitions(module);
        }

        private static void RemoveDuplicateFolderDefinitions(Module module)
        {
            if (!module.HasFolders) return;

            // The comparison ignores case, slash direction and surrounding slashes, so
            // "Orders\Sub" and "/orders/sub/" count as one. The first occurrence is kept, and its
            // stored text is not changed.
            var unique = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            module.Folders.RemoveAll(path =>
            {
                var normalized = path?.Replace('\\', '/').Trim('/') ?? string.Empty;
                // Null or blank entries, including entries that held only slashes, are removed
                // outright rather than counted as a key.
                if (string.IsNullOrWhiteSpace(normalized)) return true;
                return !unique.Add(normalized);
            });
        }

        public static bool IsSectionMirrorFolderName(string folderName)
        {
            return SolveLix.Data.TreeSectionMirrorPaths.IsMirrorName(folderName);
        }

        public static bool IsSectionMirrorPath(string path)
        {
            return SolveLix.Data.TreeSectionMirrorPaths.IsMirrorPath(path);
        }

        private static void RemoveSectionMirrorFolderDefinitions(Module module)
        {
            if (!module.HasFolders) return;

            // Any entry equal to System, or starting with System/ or System\, is removed together
            // with mirror paths, whatever follows the prefix.
            module.Folders.RemoveAll(path =>
                IsSectionMirrorPath(path) || IsSystemTreePath(path));
        }

        private static void FlattenSectionMirrorArtifactPaths(Module module)
        {
            // Only data objects and enums get keepSystemSubfolder: true; the other collections use
            // the parameter's default.
            FlattenArtifacts(module.DataObjects, keepSystemSubfolder: true);
            FlattenArtifacts(module.DataQueries);
            FlattenArtifacts(module.Wizards);
            FlattenArtifacts(module.Enums, keepSystemSubfolder: true);
            FlattenArtifacts(module.CustomTypes);
            FlattenArtifacts(module.DatabaseConnections);
            FlattenArtifacts(module.AzureConnections);
            FlattenArtifacts(module.Formats);
            FlattenArtifacts(module.Notifiers);
            FlattenArtifacts(module.FileStorages);
            FlattenArtifacts(module.Controls);
            FlattenArtifacts(module.ClientActionServices);
            FlattenArtifacts(module.ServerActionServices);
            FlattenArtifacts(module.ClientContexts);
            FlattenArtifacts(module.ServerContexts);
            FlattenArtifacts(module.ScreenGroups);
            FlattenArtifacts(module.Agents);
            FlattenArtifacts(module.Workflows);
        }

        internal static string NormalizeArtifactTreePath(string? path, bool isSystem, bool keepSystemSubfolder)
        {
            // Mirror segments are stripped for every item. The steps below apply only when both
            // flags are true; otherwise the stripped path is returned unchanged.
            var normalized = SolveLix.Data.TreeSectionMirrorPaths.StripMirrorSegments(path);
            if (keepSystemSubfolder && isSystem)
            {
                normalized = CollapseDuplicateSystemSegments(normalized);
                // For example, "System/System/DataObjects" collapses to "System/DataObjects" and
                // is returned by the next branch. "Orders" gets the prefix and becomes
                // "System/Orders". An empty or null path becomes "System".
                if (string.IsNullOrWhiteSpace(normalized) ||
                    string.Equals(normalized, "System", StringComparison.OrdinalIgnoreCase))
                {
                    return "System";
                }

                if (normalized.StartsWith("System/", StringComparison.OrdinalIgnoreCase) ||
                    normalized.StartsWith("System\\", StringComparison.OrdinalIgnoreCase))
                {
                    return normalized.Replace('\\', '/');
                }

                return "System/" + normalized.Replace('\\', '/').Trim('/');
            }

            return normalized;
        }

        /// <summary>
        /// Repairs legacy paths like <c>System/System/DataObjects</c> by collapsing repeated <c>System</c> segments.
        /// </summary>
        private static string? CollapseDuplicateSystemSegments(string? path)
        {
            // Blank input maps to System, since this is used for system items whose root is the
            // System folder.
            if (string.IsNullOrWhiteSpace(path))
            {
                return "System";
            }

            var segments = path.Replace('\\', '/')
                .Trim('/')
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(segment => !string.IsNullOrWhiteSpace(segment))
                .ToArray();

            if (segments.Length == 0)
            {
                return "System";
            }

            var collapsed = new List<string>(segments.Length);
            foreach (var segment in segments)
            {
                // Only a System segment directly after another System is skipped, so
                // "System/System/A" becomes "System/A" but "System/A/System" stays as it is.
                if (collapsed.Count > 0 &&
                    string.Equals(segment, "System", StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(collapsed[collapsed.Count - 1], "System", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                collapsed.Add(segment);
            }

            // Input such as "system/System" collapses to the single segment "system"; this check
            // returns the canonical casing "System" instead.
            if (collapsed.All(segment => string.Equals(segment, "System", StringComparison.OrdinalIgnoreCase)))
            {
                return "System";
            }

            return string.Join("/", collapsed);
        }

        private static bool IsSystemTreePath(string path)
        {
            // The match ignores case and accepts either separator. Names such as "Systems" or
            // "SystemX" do not match, because a separator must follow.
            return path.Equals("System", StringComparison.OrdinalIgnoreCase) ||
                   path.StartsWith("System/", StringComparison.OrdinalIgnoreCase) ||
                   path.StartsWith("System\\", StringComparison.OrdinalIgnoreCase);
        }

        private static void RepairSystemEntityTreePaths(Module module)
        {
            // Only data objects with IsSystem set are rewritten; others keep whatever path they
            // had.
            foreach (var entity in module.DataObjects.Where(entity => entity.IsSystem))
            {
                entity.RelativeTreePath = NormalizeArtifactTreePath(entity.RelativeTreePath, isSystem: true, keepSystemSubfolder: true);
            }
        }

        private static void RepairSystemEnumTreePaths(Module module)
        {
            // Enums with IsSystem set get the same normalization as system data objects.
            foreach (var enumType in module.Enums.Where(enumType => enumType.IsSystem))
            {
                enumType.RelativeTreePath = NormalizeArtifactTreePath(enumType.RelativeTreePath, isSystem: true, keepSystemSubfolder: true);
            }
        }
    }
}
