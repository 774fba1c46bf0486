/*
 * Holds the label strings as constants, grouped by blank lines. Constants set with nameof equal
 * their own identifier, so Queries is "Queries", while labels needing spaces or punctuation, such
 * as "Tabs / actions", are literals. Being const, the values are copied into every assembly that
 * compiles against them, so changing one needs those assemblies rebuilt to see it.
 */
namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context
{
    public static class TreeAiMenuLabels
    {
        public const string All               = nameof(All);
        public const string Queries           = nameof(Queries);
        public const string Wizards           = nameof(Wizards);
        public const string Screens           = nameof(Screens);
        public const string Processes         = nameof(Processes);
        /// <summary>
        /// Written as a literal because the label contains a space, which the identifier cannot.
        /// </summary>
        public const string DigitalWorkers    = "Digital workers";
        public const string ProcessesWorkflow = "Processes Workflow";

        /// <summary>
        /// These two labels differ only in the trailing process item inside the parentheses.
        /// </summary>
        public const string UiPack            = "UI (query + wizard + screen)";
        public const string UiFullPack        = "UI (query + wizard + screen + process)";

        public const string Entities          = nameof(Entities);
        public const string ExternalSourceEntities = "External source entities";
        public const string Programmability   = nameof(Programmability);
        public const string Types             = nameof(Types);
        public const string Connections       = nameof(Connections);
        public const string FileStorages      = "File storages";
        public const string Notifiers         = nameof(Notifiers);
        public const string Formats           = nameof(Formats);

        /// <summary>
        /// Renaming any of these constants also changes the text it yields, because nameof ties
        /// each value to its identifier.
        /// </summary>
        public const string Missing           = nameof(Missing);
        public const string Broken            = nameof(Broken);
        public const string Fields            = nameof(Fields);

        public const string Layout            = nameof(Layout);
        public const string TabsActions       = "Tabs / actions";

        public const string PagesControls     = "Pages / controls";
        public const string Steps             = nameof(Steps);
        public const string Transitions       = nameof(Transitions);

        public const string Policy            = nameof(Policy);
        public const string Allowlist         = nameof(Allowlist);
    }
}
