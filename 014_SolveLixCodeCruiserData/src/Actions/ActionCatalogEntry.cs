/*
 * Immutable catalog entry holding an action code, display title, kind and related entity name. The
 * builder leaves EntityName null for server actions.
 */
namespace SolveLix.CodeCruiser.Data.Actions
{
    public sealed class ActionCatalogEntry
    {
        public ActionCatalogEntry(string code, string title, ActionCatalogKind kind, string entityName)
        {
            Code = code;
            Title = title;
            Kind = kind;
            EntityName = entityName;
        }

        public string Code { get; }
        public string Title { get; }
        public ActionCatalogKind Kind { get; }
        public string EntityName { get; }
    }
}
