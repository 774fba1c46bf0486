/*
 * Turns an McpMutationReviewSnapshot into editable rows for an OK/Cancel review dialog. There is
 * one ObservableCollection per kind: entities with their fields, enums with their members,
 * relations, queries, wizards and screens, plus the list of MCP operations. The constructor also
 * builds a count summary and picks a starting tab. Edits stay in the row objects until
 * CommitEditsToSnapshot writes them back by clearing and refilling each snapshot list. Operations
 * is shown but never written back. Query fields and wizard pages are edited as one comma-joined
 * string, and the commit splits that string apart again.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    public sealed class McpMutationReviewDialogViewModel : StandardDialogContentViewModel
    {
        public McpMutationReviewDialogViewModel(IDialogCommands commands, McpMutationReviewSnapshot snapshot)
            : base(commands, DialogButtons.OkCancel)
        {
            // Operations is copied as plain strings; CommitEditsToSnapshot leaves the snapshot's
            // operation list untouched.
            Operations = new ObservableCollection<string>(snapshot.Operations);
            // Each snapshot item is wrapped in a row that copies its values, so editing a row does
            // not change the snapshot until the commit.
            Entities = new ObservableCollection<EntityReviewRowViewModel>(
                snapshot.Entities.Select(e => new EntityReviewRowViewModel(e)));
            Enums = new ObservableCollection<EnumReviewRowViewModel>(
                snapshot.Enums.Select(e => new EnumReviewRowViewModel(e)));
            Relations = new ObservableCollection<RelationReviewRowViewModel>(
                snapshot.Relations.Select(r => new RelationReviewRowViewModel(r)));
            Queries = new ObservableCollection<QueryReviewRowViewModel>(
                snapshot.Queries.Select(q => new QueryReviewRowViewModel(q)));
            Wizards = new ObservableCollection<WizardReviewRowViewModel>(
                snapshot.Wizards.Select(w => new WizardReviewRowViewModel(w)));
            Screens = new ObservableCollection<ScreenReviewRowViewModel>(
                snapshot.Screens.Select(s => new ScreenReviewRowViewModel(s)));
            // The starting tab is chosen from which collections have content; see
            // ResolveDefaultTabIndex.
            SelectedTabIndex = ResolveDefaultTabIndex(snapshot);

            // The counts are taken from the snapshot at construction time and are not recomputed
            // when rows are added or removed later.
            Summary = BuildSummary(snapshot);
        }

        /// <summary>
        /// Fixed dialog title that replaces the base header.
        /// </summary>
        public override string Header => "Подтверждение изменений MCP";

        public string Summary { get; }
        public ObservableCollection<string> Operations { get; }
        public ObservableCollection<EntityReviewRowViewModel> Entities { get; }
        public ObservableCollection<EnumReviewRowViewModel> Enums { get; }
        public ObservableCollection<RelationReviewRowViewModel> Relations { get; }
        public ObservableCollection<QueryReviewRowViewModel> Queries { get; }
        public ObservableCollection<WizardReviewRowViewModel> Wizards { get; }
        public ObservableCollection<ScreenReviewRowViewModel> Screens { get; }

        /// <summary>
        /// Starts at the value from ResolveDefaultTabIndex and can be changed afterwards.
        /// </summary>
        public int SelectedTabIndex { get; set; }

        /// <summary>
        /// The first line is a fixed instruction: OK saves to the project, Cancel rolls back. The
        /// second line gives one count per kind. Example: two entities with 3 and 4 fields give
        /// "сущности: 2, полей: 7".
        /// </summary>
        private static string BuildSummary(McpMutationReviewSnapshot snapshot)
        {
            var fieldCount = snapshot.Entities.Sum(e => e.Fields.Count);
            return "Все изменения MCP за сессию в одном окне. Проверьте вкладки и нажмите OK для сохранения в проект (Отмена — откат).\n" +
                   $"Перечисления: {snapshot.Enums.Count}, сущности: {snapshot.Entities.Count}, полей: {fieldCount}, " +
                   $"связи: {snapshot.Relations.Count}, запросы: {snapshot.Queries.Count}, " +
                   $"wizards: {snapshot.Wizards.Count}, экраны: {snapshot.Screens.Count}, операций MCP: {snapshot.Operations.Count}.";
        }

        /// <summary>
        /// Checks the kinds in a fixed priority, returning the first one that is non-empty. Enums
        /// are checked before entities even though entities return the lower index. Example: no
        /// enums, one entity and two relations returns 0.
        /// </summary>
        private static int ResolveDefaultTabIndex(McpMutationReviewSnapshot snapshot)
        {
            if (snapshot.Enums.Count > 0)
                return 1;
            if (snapshot.Entities.Count > 0)
                return 0;
            if (snapshot.Relations.Count > 0)
                return 2;
            if (snapshot.Queries.Count > 0)
                return 3;
            if (snapshot.Wizards.Count > 0)
                return 4;
            if (snapshot.Screens.Count > 0)
                return 5;

            // Reached only when enums, entities, relations, queries, wizards and screens are all
            // empty.
            return 6;
        }

        /// <summary>
        /// Rebuilds the snapshot lists from the current rows, in row order. Rows removed in the
        /// dialog disappear from the snapshot, and rows added through AddField or AddMember arrive
        /// with IsNew true. The snapshot's lists must accept Clear and Add.
        /// </summary>
        public void CommitEditsToSnapshot(McpMutationReviewSnapshot snapshot)
        {
            // Clearing first makes the rows the only source, so no stale item survives alongside
            // its edited copy.
            snapshot.Entities.Clear();
            foreach (var row in Entities)
            {
                // A null Group becomes an empty string in the row constructor, so it is written
                // back as "" rather than null.
                var item = new McpEntityReviewItem
                {
                    Name = row.Name,
                    DisplayName = row.DisplayName,
                    Group = row.Group,
                    IsNew = row.IsNew
                };
                foreach (var fieldRow in row.Fields)
                {
                    item.Fields.Add(new McpFieldReviewItem
                    {
                        Name = fieldRow.Name,
                        DisplayName = fieldRow.DisplayName,
                        DataType = fieldRow.DataType,
                        Required = fieldRow.Required,
                        IsNew = fieldRow.IsNew
                    });
                }

                snapshot.Entities.Add(item);
            }

            snapshot.Enums.Clear();
            foreach (var row in Enums)
            {
                var item = new McpEnumReviewItem
                {
                    Name = row.Name,
                    IsNew = row.IsNew
                };
                foreach (var memberRow in row.Members)
                {
                    item.Members.Add(new McpEnumMemberReviewItem
                    {
                        Name = memberRow.Name,
                        Value = memberRow.Value,
                        IsNew = memberRow.IsNew
                    });
                }

                snapshot.Enums.Add(item);
            }

            snapshot.Relations.Clear();
            foreach (var row in Relations)
            {
                // Relations are copied field for field, keeping IsNew.
                snapshot.Relations.Add(new McpRelationReviewItem
                {
                    ParentEntity = row.ParentEntity,
                    ChildEntity = row.ChildEntity,
                    ChildField = row.ChildField,
                    IsNew = row.IsNew
                });
            }

            snapshot.Queries.Clear();
            foreach (var row in Queries)
            {
                // Query items carry no IsNew, unlike entities, enums and relations.
                var item = new McpQueryReviewItem
                {
                    Name = row.Name,
                    SourceEntity = row.SourceEntity
                };
                // Rebuilds the field list from the edited text. Example: "Id, Name,, Total" splits
                // into "Id", " Name", " Total". RemoveEmptyEntries drops the empty piece between
                // the double comma, and Trim strips the spaces.
                foreach (var f in row.Fields.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    var trimmed = f.Trim();
                    // A piece made only of spaces survives the split but is empty after Trim, so
                    // this check drops it.
                    if (trimmed.Length > 0)
                        item.Fields.Add(trimmed);
                }

                snapshot.Queries.Add(item);
            }

            snapshot.Wizards.Clear();
            foreach (var row in Wizards)
            {
                var item = new McpWizardReviewItem
                {
                    Name = row.Name,
                    Entity = row.Entity
                };
                // Pages use the same split-and-trim rule as query fields.
                foreach (var page in row.Pages.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    var trimmed = page.Trim();
                    if (trimmed.Length > 0)
                        item.Pages.Add(trimmed);
                }

                snapshot.Wizards.Add(item);
            }

            snapshot.Screens.Clear();
            foreach (var row in Screens)
            {
                // Empty strings that the row constructor used in place of null Group, Query or
                // Wizard are written back as empty strings.
                snapshot.Screens.Add(new McpScreenReviewItem
                {
                    Name = row.Name,
                    Group = row.Group,
                    Query = row.Query,
                    Wizard = row.Wizard
                });
            }
        }
    }

    /// <summary>
    /// Editable copy of one entity. IsNew has no setter, so a row keeps its new or existing status
    /// whatever else is edited.
    /// </summary>
    public sealed class EntityReviewRowViewModel : NotifyObject
    {
        public EntityReviewRowViewModel(McpEntityReviewItem item)
        {
            Name = item.Name;
            DisplayName = item.DisplayName;
            Group = item.Group ?? string.Empty;
            IsNew = item.IsNew;
            Fields = new ObservableCollection<FieldReviewRowViewModel>(
                item.Fields.Select(f => new FieldReviewRowViewModel(f)));
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Group { get; set; }
        public bool IsNew { get; }
        public ObservableCollection<FieldReviewRowViewModel> Fields { get; }

        /// <summary>
        /// Adds a placeholder field named NewField with type "string", marked IsNew so the commit
        /// carries that flag.
        /// </summary>
        public void AddField()
        {
            Fields.Add(new FieldReviewRowViewModel(new McpFieldReviewItem
            {
                Name = "NewField",
                DisplayName = "New field",
                DataType = "string",
                IsNew = true
            }));
        }

        /// <summary>
        /// Removes the given row from the collection. The commit then leaves it out of the
        /// snapshot.
        /// </summary>
        public void RemoveField(FieldReviewRowViewModel field)
        {
            Fields.Remove(field);
        }
    }

    public sealed class FieldReviewRowViewModel : NotifyObject
    {
        public FieldReviewRowViewModel(McpFieldReviewItem item)
        {
            Name = item.Name;
            DisplayName = item.DisplayName;
            DataType = item.DataType;
            Required = item.Required;
            IsNew = item.IsNew;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DataType { get; set; }
        public bool Required { get; set; }
        public bool IsNew { get; }
    }

    public sealed class EnumReviewRowViewModel : NotifyObject
    {
        public EnumReviewRowViewModel(McpEnumReviewItem item)
        {
            Name = item.Name;
            IsNew = item.IsNew;
            Members = new ObservableCollection<EnumMemberReviewRowViewModel>(
                item.Members.Select(m => new EnumMemberReviewRowViewModel(m)));
        }

        public string Name { get; set; }
        public bool IsNew { get; }
        public ObservableCollection<EnumMemberReviewRowViewModel> Members { get; }

        /// <summary>
        /// New members start with the name NewMember and the value "0", held as a string like every
        /// other member value.
        /// </summary>
        public void AddMember()
        {
            Members.Add(new EnumMemberReviewRowViewModel(new McpEnumMemberReviewItem
            {
                Name = "NewMember",
                Value = "0",
                IsNew = true
            }));
        }

        public void RemoveMember(EnumMemberReviewRowViewModel member)
        {
            Members.Remove(member);
        }
    }

    public sealed class EnumMemberReviewRowViewModel : NotifyObject
    {
        public EnumMemberReviewRowViewModel(McpEnumMemberReviewItem item)
        {
            Name = item.Name;
            Value = item.Value;
            IsNew = item.IsNew;
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsNew { get; }
    }

    public sealed class RelationReviewRowViewModel : NotifyObject
    {
        public RelationReviewRowViewModel(McpRelationReviewItem item)
        {
            ParentEntity = item.ParentEntity;
            ChildEntity = item.ChildEntity;
            ChildField = item.ChildField;
            IsNew = item.IsNew;
        }

        public string ParentEntity { get; set; }
        public string ChildEntity { get; set; }
        public string ChildField { get; set; }
        public bool IsNew { get; }
    }

    /// <summary>
    /// Holds the query's field list as one string joined with ", ". For example, Id and Name become
    /// "Id, Name", which CommitEditsToSnapshot splits back into two entries.
    /// </summary>
    public sealed class QueryReviewRowViewModel
    {
        public QueryReviewRowViewModel(McpQueryReviewItem item)
        {
            Name = item.Name;
            SourceEntity = item.SourceEntity;
            Fields = string.Join(", ", item.Fields);
        }

        public string Name { get; set; }
        public string SourceEntity { get; set; }
        public string Fields { get; set; }
    }

    public sealed class WizardReviewRowViewModel
    {
        public WizardReviewRowViewModel(McpWizardReviewItem item)
        {
            Name = item.Name;
            // A null entity becomes an empty string. Pages are joined the same way as query
            // fields.
            Entity = item.Entity ?? string.Empty;
            Pages = string.Join(", ", item.Pages);
        }

        public string Name { get; set; }
        public string Entity { get; set; }
        public string Pages { get; set; }
    }

    /// <summary>
    /// Null group, query or wizard values become empty strings for editing.
    /// </summary>
    public sealed class ScreenReviewRowViewModel
    {
        public ScreenReviewRowViewModel(McpScreenReviewItem item)
        {
            Name = item.Name;
            Group = item.Group ?? string.Empty;
            Query = item.Query ?? string.Empty;
            Wizard = item.Wizard ?? string.Empty;
        }

        public string Name { get; set; }
        public string Group { get; set; }
        public string Query { get; set; }
        public string Wizard { get; set; }
    }
}
