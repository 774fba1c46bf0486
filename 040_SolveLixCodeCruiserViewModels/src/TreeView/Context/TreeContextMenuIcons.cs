/*
 * Maps tree context-menu entries to full image names, built with GetFullName on the Commands,
 * Explorer and Misc image groups. ForHeader picks an icon from an entry's header text and an
 * optional AI action kind, and falls back to ForKind when the header says nothing useful.
 */
using System;
using SolveLix.ViewModels.TreeView.Context;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context
{
    /// <summary>
    /// Each property is expression-bodied, so every read calls GetFullName again. Some share an
    /// image: Bind and DigitalWorkers use "agent", Steps and Processes use "workflow", ByEntity and
    /// Entities use "data-object".
    /// </summary>
    public static class TreeContextMenuIcons
    {
        public static string Add => Commands.GetFullName("add");
        public static string Delete => Commands.GetFullName("delete");
        public static string Copy => Commands.GetFullName("copy");
        public static string Cut => Commands.GetFullName("cut");
        public static string Paste => Commands.GetFullName("paste");

        public static string Generate => Explorer.GetFullName("action-wizard-create-new");
        public static string Reconstruct => Commands.GetFullName("synchronize");
        public static string Repair => Commands.GetFullName("clean-up");
        public static string Bind => Explorer.GetFullName("agent");
        public static string Validate => Commands.GetFullName("validation");

        public static string All => Explorer.GetFullName("module");
        public static string ByEntity => Explorer.GetFullName("data-object");
        public static string Missing => Explorer.GetFullName("command-new");
        public static string Broken => Misc.GetFullName("error");

        public static string Fields => Explorer.GetFullName("data-object-property");
        public static string Layout => Explorer.GetFullName("grid-layout");
        public static string TabsActions => Explorer.GetFullName("tab");
        public static string PagesControls => Explorer.GetFullName("wizard-page");
        public static string Steps => Explorer.GetFullName("workflow");
        public static string Transitions => Explorer.GetFullName("data-object-relation-one-to-many");
        public static string Policy => Explorer.GetFullName("permissions");
        public static string Allowlist => Explorer.GetFullName("permission");

        public static string Entities => Explorer.GetFullName("data-object");
        public static string Queries => Explorer.GetFullName("data-source");
        public static string ExternalSourceEntities => Explorer.GetFullName("data-object-external-source");
        public static string Programmability => Explorer.GetFullName("action-implementation-service-server");
        public static string Screens => Explorer.GetFullName("screen");
        public static string Types => Explorer.GetFullName("data-type-enum");
        public static string Connections => Explorer.GetFullName("connection-database");
        public static string FileStorages => Explorer.GetFullName("file-storage");
        public static string Notifiers => Explorer.GetFullName("notifier");
        public static string Formats => Explorer.GetFullName("format");
        public static string Wizards => Explorer.GetFullName("wizard");
        public static string DigitalWorkers => Explorer.GetFullName("agent");
        public static string Processes => Explorer.GetFullName("workflow");

        /// <summary>
        /// Only the five listed kinds have an icon; any other value returns null.
        /// </summary>
        public static string ForKind(TreeAiActionKind kind)
        {
            switch (kind)
            {
                case TreeAiActionKind.Generate: return Generate;
                case TreeAiActionKind.Reconstruct: return Reconstruct;
                case TreeAiActionKind.Repair: return Repair;
                case TreeAiActionKind.Bind: return Bind;
                case TreeAiActionKind.Validate: return Validate;
                default: return null;
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first match wins. First come the case-insensitive
        /// prefix and exact-text tests, then a case-sensitive exact switch, then the fallback.
        /// </summary>
        public static string ForHeader(string header, TreeAiActionKind? kind = null)
        {
            // With a blank header, the kind alone decides. No kind, or a kind ForKind does not
            // list, gives null.
            if (string.IsNullOrWhiteSpace(header))
            {
                return kind.HasValue ? ForKind(kind.Value) : null;
            }

            // Prefix match, case-insensitive: "By entity: Customer" and "by entity" both give
            // ByEntity.
            if (header.StartsWith("By entity", StringComparison.OrdinalIgnoreCase)) return ByEntity;
            // Tested before the switch, so "Processes Workflow" maps to Processes in any letter
            // case.
            if (string.Equals(header, "Processes Workflow", StringComparison.OrdinalIgnoreCase)) return Processes;
            // Matches "Generate" itself or text starting with "Generate " followed by a space, so
            // "Generate screen" matches while "Generated" falls through to later checks.
            if (string.Equals(header, "Generate", StringComparison.OrdinalIgnoreCase) ||
                header.StartsWith("Generate ", StringComparison.OrdinalIgnoreCase)) return Generate;
            // Same rule as Generate: "Reconstruct" or "Reconstruct " plus more text, in any case,
            // gives Reconstruct.
            if (string.Equals(header, "Reconstruct", StringComparison.OrdinalIgnoreCase) ||
                header.StartsWith("Reconstruct ", StringComparison.OrdinalIgnoreCase)) return Reconstruct;
            // Prefix without a trailing space, so "Repair broken links" and "Repairs" both give
            // Repair.
            if (header.StartsWith("Repair", StringComparison.OrdinalIgnoreCase)) return Repair;

            // These UI bundle headers get the Screens icon, compared case-insensitively.
            if (string.Equals(header, "UI (query + wizard + screen + process)", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(header, "UI (query + wizard + screen)", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(header, "UI (query + wizard + screen)", StringComparison.OrdinalIgnoreCase)) return Screens;

            // Unlike the checks above, the switch compares exact, case-sensitive text: "All"
            // matches but "all" falls through.
            switch (header)
            {
                case "All": return All;
                case "Missing": return Missing;
                case "Broken": return Broken;
                case "Fields": return Fields;
                case "Layout": return Layout;
                case "Tabs / actions": return TabsActions;
                case "Pages / controls": return PagesControls;
                case "Steps": return Steps;
                case "Transitions": return Transitions;
                case "Policy": return Policy;
                case "Allowlist": return Allowlist;

                case "Entities": return Entities;
                case "Queries": return Queries;
                case "External source entities": return ExternalSourceEntities;
                case "Programmability": return Programmability;
                case "Screens": return Screens;
                case "Types": return Types;
                case "Connections": return Connections;
                case "File storages": return FileStorages;
                case "Notifiers": return Notifiers;
                case "Formats": return Formats;
                case "Wizards": return Wizards;
                case "Digital workers": return DigitalWorkers;
                case "Processes": return Processes;

                // Singular or combined headers reuse the icon of the matching group or action.
                case "Screen": return Screens;
                case "Workflow": return Processes;
                case "Agent": return DigitalWorkers;
                case "Missing tabs/actions": return TabsActions;
                case "Bind Agent": return Bind;
                case "Reconstruct Wizard": return Wizards;
                case "Reconstruct Query": return Queries;
            }

            // An unmatched header uses the kind when given: "Other" with Validate gives Validate.
            // Without a kind it gives ByEntity rather than null.
            return kind.HasValue ? ForKind(kind.Value) : ByEntity;
        }
    }
}
