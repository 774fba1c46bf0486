/*
 * Turns a selected tree item into context-menu entries that send AI prompts through a chat prompt
 * launcher. A derived provider can return TreeAiAction records from GetActions, which
 * GetCommandItems groups by kind into submenus or flat entries, or it can assemble fixed Generate
 * and Reconstruct submenus with the protected Build…SubMenu helpers. Every entry passes through
 * CreateActionItem, which resolves the entity name and gives the command factory a name string
 * built from kind, scope, display name and entity, together with the execute delegate. The prompt
 * text is only built when the command runs: BuildScopedPrompt fills the module and section
 * placeholders on a copy of the action and hands that copy to TreeAiAction.BuildPrompt.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context
{
	/// <summary>
	/// Derived providers must implement CanProvide and supply their menu content, either by
	/// overriding GetActions or by overriding GetCommandItems and calling the submenu helpers
	/// below.
	/// </summary>
	public abstract class TreeAiActionCommandProviderBase : ITreeContextCommandProvider
	{
		/// <summary>
		/// Both dependencies are stored as given, with no null check. A null command factory fails
		/// as soon as CreateActionItem builds an entry. A null launcher fails only when a command
		/// is executed, because it is used inside the execute delegate.
		/// </summary>
		protected TreeAiActionCommandProviderBase( IAiChatPromptLauncher promptLauncher, ICommandFactory commandFactory )
		{
			PromptLauncher = promptLauncher;
			CommandFactory = commandFactory;
		}

		protected IAiChatPromptLauncher PromptLauncher { get; }
		protected ICommandFactory CommandFactory { get; }

		/// <summary>
		/// Lets each derived provider decide which selected items it serves; nothing in this base
		/// class calls it.
		/// </summary>
		public abstract bool CanProvide( ITreeItemViewModel item );

		/// <summary>
		/// The default returns no actions, so GetCommandItems yields nothing unless a derived class
		/// overrides this or replaces GetCommandItems.
		/// </summary>
		protected virtual IEnumerable<TreeAiAction> GetActions( ITreeItemViewModel item )
		{
			return [ ];
		}

		/// <summary>
		/// Public entry point. A null sequence from an overridden GetCommandItems becomes an empty
		/// one. The base GetCommandItems is an iterator, so GetActions and CreateActionItem only
		/// run when the caller enumerates the result, and they run again on each new enumeration.
		/// </summary>
		public IEnumerable<TreeContextCommandItem> GetCommands( TreeContextMenuRequest request )
		{
			return GetCommandItems( request ) ?? [ ];
		}

		/// <summary>
		/// Groups the actions by Kind. A kind with two or more actions becomes one submenu headed
		/// by KindMenuHeader, and a kind with a single action is emitted as a plain entry. For
		/// example, actions [Generate A, Repair B, Generate C] give a "Generate" submenu holding A
		/// then C, followed by a plain entry for B. Groups come out in the order each kind first
		/// appears, and actions inside a group keep their original order.
		/// </summary>
		protected virtual IEnumerable<TreeContextCommandItem> GetCommandItems( TreeContextMenuRequest request )
		{
			// SelectedItem is not checked for null here. It is passed on to GetActions and
			// CreateActionItem, where the name lookups use null-conditional access, so a null item
			// yields null names instead of throwing.
			var item = request.SelectedItem;
			// A null sequence from GetActions becomes empty and null entries are dropped. The list
			// is materialized so GetActions is enumerated only once, both for the count check and
			// for the grouping.
			var actions = (GetActions( item ) ?? [ ])
				.Where( a => a != null )
				.ToList() ?? [ ];

			// Stops with no entries at all, so an item with no actions never gets an empty
			// submenu.
			if( actions.Count == 0 )
				yield break;

			foreach( var kindGroup in actions.GroupBy( a => a.Kind ) )
			{
				var kindActions = kindGroup.ToList();
				// Only kinds with two or more actions are wrapped. A single action keeps its own
				// MenuHeader instead of sitting alone in a one-item submenu.
				if( kindActions.Count > 1 )
				{
					// The child entries are materialized with ToList, so each child's command is
					// created once here, when the submenu is produced.
					yield return TreeContextCommandItem.SubMenu( KindMenuHeader( kindGroup.Key ),
						kindActions.Select( a => CreateActionItem( a, item ) ).ToList(),
						TreeContextMenuIcons.ForKind( kindGroup.Key ) );
					continue;
				}

				// Reached only when the group holds exactly one action, which then appears at the
				// top level of the menu.
				foreach( var action in kindActions )
					yield return CreateActionItem( action, item );
			}
		}

		/// <summary>
		/// Builds one menu entry for an action. The entity name is fixed when the entry is built,
		/// but the prompt is composed only when the command executes, so module and section names
		/// are read at click time.
		/// </summary>
		protected TreeContextCommandItem CreateActionItem( TreeAiAction action, ITreeItemViewModel item, string entityName = null )
		{
			var captured = action;
			// An explicit entityName wins even if it is empty. Only null falls back to
			// ResolveEntityName.
			var entity = entityName ?? ResolveEntityName( item );
			// The name string joins kind, scope, display name and entity. For example, kind
			// Generate, scope "module-all", display name "Sales" and entity "Sales" give
			// "TreeAi_Generate_module-all_Sales_Sales". A null display name leaves an empty
			// segment, as in "TreeAi_Generate_module-all__Sales".
			var command = CommandFactory.CreateCommand(
				$"TreeAi_{captured.Kind}_{captured.Scope}_{item?.DisplayName}_{entity}",
				() => PromptLauncher.SubmitPromptAsync( BuildScopedPrompt( captured, item, entity ) ) );

			// The entry's header is the action's MenuHeader, and its icon is chosen from that
			// header and the action's kind.
			return TreeContextCommandItem.Action(
				captured.MenuHeader,
				command,
				icon: TreeContextMenuIcons.ForHeader( captured.MenuHeader, captured.Kind ) );
		}

		/// <summary>
		/// Composes the final prompt without changing the caller's action. A scoped copy is made
		/// whose template has {ModuleName} and {SectionName} replaced, and BuildPrompt is called on
		/// that copy. Because the original template keeps its placeholders, the same action can be
		/// executed again from a different tree location.
		/// </summary>
		protected string BuildScopedPrompt( TreeAiAction action, ITreeItemViewModel item, string entityName = null )
		{
			// Both names come from the selected item through TreeAiSectionScope, so they reflect
			// where in the tree the command was opened.
			var moduleName = TreeAiSectionScope.GetModuleName( item );
			var sectionName = TreeAiSectionScope.GetSectionName( item );

			// Only the properties listed here are carried over to the copy. Any other TreeAiAction
			// property keeps its default value on the scoped copy, so it does not reach
			// BuildPrompt.
			var scoped = new TreeAiAction
			{
				Kind = action.Kind,
				Scope = action.Scope,
				MenuHeader = action.MenuHeader,
				PreferredTools = action.PreferredTools,
				CompositeToolName = action.CompositeToolName,
				PromptTemplate = (action.PromptTemplate ?? string.Empty)
					.Replace( "{ModuleName}", moduleName )
					.Replace( "{SectionName}", sectionName )
			};

			// The entity name is forwarded as given. CreateActionItem always supplies the resolved
			// name, while a direct caller may pass null.
			return scoped.BuildPrompt( item, entityName );
		}

		/// <summary>
		/// Wraps an inline header, kind, scope, template and tool list into a fresh TreeAiAction
		/// and builds its entry. CompositeToolName is left unset on actions made this way.
		/// </summary>
		protected TreeContextCommandItem CreatePromptAction( string header, TreeAiActionKind kind, string scope,
			string promptTemplate, IReadOnlyList<string> preferredTools, ITreeItemViewModel item, string entityName = null )
		{
			var action = new TreeAiAction
			{
				Kind = kind,
				Scope = scope,
				MenuHeader = header,
				PromptTemplate = promptTemplate,
				PreferredTools = preferredTools ?? [ ]
			};

			return CreateActionItem( action, item, entityName );
		}

		/// <summary>
		/// Maps each listed kind to its submenu title. Any other TreeAiActionKind value falls back
		/// to its enum name, so grouping never yields a header-less submenu.
		/// </summary>
		protected static string KindMenuHeader( TreeAiActionKind kind )
		{
			return kind switch
			{
				TreeAiActionKind.Generate => "Generate",
				TreeAiActionKind.Reconstruct => "Reconstruct",
				TreeAiActionKind.Repair => "Repair",
				TreeAiActionKind.Bind => "Bind",
				TreeAiActionKind.Validate => "Validate",
				_ => kind.ToString()
			};
		}

		/// <summary>
		/// Four-entry UI Generate submenu whose scopes are the prefix plus a suffix. With prefix
		/// "ui", for example, the scopes are "ui-ui", "ui-queries", "ui-wizards" and "ui-screens".
		/// All four use the EnsureUiTools set, and none of these templates contains a placeholder.
		/// </summary>
		protected TreeContextCommandItem BuildUiGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-ui",
					"Generate all missing queries, wizards, and screens for every non-system entity in the open module. Do not ask for confirmation; apply with dryRun=false and confirmed=true.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Queries", TreeAiActionKind.Generate, $"{scopePrefix}-queries",
					"Generate missing data queries only for every non-system entity that does not have one yet. Do not create wizards or screens.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Wizards", TreeAiActionKind.Generate, $"{scopePrefix}-wizards",
					"Generate missing wizards only for every non-system entity that does not have one yet. Do not create queries or screens.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Screens", TreeAiActionKind.Generate, $"{scopePrefix}-screens",
					"Generate missing screens only for every non-system entity that does not have one yet. Do not create queries or wizards.",
					TreeAiPromptCatalog.EnsureUiTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// The module-level Generate submenu uses fixed "module-…" scopes instead of a prefix.
		/// Entries appear in list order, and each is paired with the tool set that matches its
		/// section (UI, infrastructure, programmability or types).
		/// </summary>
		protected TreeContextCommandItem BuildModuleGenerateSubMenu( ITreeItemViewModel item )
		{
			var items = new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, "module-all",
					TreeAiPromptCatalog.GenAllModule, TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Entities", TreeAiActionKind.Generate, "module-entities",
					"In module {ModuleName}, Entities section: generate missing query, wizard, and screen for each domain entity. Do not modify External source entities.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Queries", TreeAiActionKind.Generate, "module-queries",
					"Generate missing data queries only for every non-system entity that does not have one yet. Do not create wizards or screens.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "External source entities", TreeAiActionKind.Generate, "module-external",
					"In module {ModuleName}, External source entities section: create or complete external source entity definitions that are still missing.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Programmability", TreeAiActionKind.Generate, "module-programmability",
					"In module {ModuleName}, Programmability section: create missing client/server action services and global contexts needed by the domain.",
					TreeAiPromptCatalog.ProgrammabilityTools, item ),
				CreatePromptAction( "Screens", TreeAiActionKind.Generate, "module-screens",
					"Generate missing screens only for every non-system entity that does not have one yet. Do not create queries or wizards.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Types", TreeAiActionKind.Generate, "module-types",
					"In module {ModuleName}, Types section: create missing enums and custom types (status enums with members and colors, DTO custom types). Use cc_create_enum / cc_add_enum_member and cc_create_custom_type.",
					TreeAiPromptCatalog.TypeTools, item ),
				CreatePromptAction( "Connections", TreeAiActionKind.Generate, "module-connections",
					"In module {ModuleName}, Connections section: ensure required database connections exist for the module. Do not create Azure connections.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "File storages", TreeAiActionKind.Generate, "module-storages",
					"In module {ModuleName}, File storages section: create missing file storage definitions referenced by the domain.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Notifiers", TreeAiActionKind.Generate, "module-notifiers",
					"In module {ModuleName}, Notifiers section: create missing notifier definitions for the domain.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Formats", TreeAiActionKind.Generate, "module-formats",
					"In module {ModuleName}, Formats section: create missing value formatting definitions used by entity fields.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Wizards", TreeAiActionKind.Generate, "module-wizards",
					"Generate missing wizards only for every non-system entity that does not have one yet. Do not create queries or screens.",
					TreeAiPromptCatalog.EnsureUiTools, item )
			};

			return TreeContextCommandItem.SubMenu( "Generate", items, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Mirrors the module Generate submenu with the same scopes but kind Reconstruct. The kind
		/// is part of the command name string, so "module-all" gives distinct names for the two,
		/// such as "TreeAi_Generate_module-all_…" versus "TreeAi_Reconstruct_module-all_…".
		/// </summary>
		protected TreeContextCommandItem BuildModuleReconstructSubMenu( ITreeItemViewModel item )
		{
			var items = new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, "module-all",
					TreeAiPromptCatalog.RecAllModule, TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Entities", TreeAiActionKind.Reconstruct, "module-entities",
					"In module {ModuleName}, Entities section: reconstruct query/wizard/screen for domain entities and repair broken entity wiring.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Queries", TreeAiActionKind.Reconstruct, "module-queries",
					"Reconstruct data queries only: repair sparse or broken queries for domain entities. Do not recreate wizards/screens unless required for query repair.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "External source entities", TreeAiActionKind.Reconstruct, "module-external",
					"In module {ModuleName}, External source entities section: reconstruct external source entity definitions and fix broken bindings.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Programmability", TreeAiActionKind.Reconstruct, "module-programmability",
					"In module {ModuleName}, Programmability section: reconstruct action services and global contexts; fix broken action/context wiring.",
					TreeAiPromptCatalog.ProgrammabilityTools, item ),
				CreatePromptAction( "Screens", TreeAiActionKind.Reconstruct, "module-screens",
					"Reconstruct screens only: ensure layouts, fields, and actions are complete for domain entity screens.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Types", TreeAiActionKind.Reconstruct, "module-types",
					"In module {ModuleName}, Types section: reconstruct enums (complete empty members, colors) and custom types; sync fields with usage across entities.",
					TreeAiPromptCatalog.TypeTools, item ),
				CreatePromptAction( "Connections", TreeAiActionKind.Reconstruct, "module-connections",
					"In module {ModuleName}, Connections section: reconstruct database connection settings. Skip Azure connections.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "File storages", TreeAiActionKind.Reconstruct, "module-storages",
					"In module {ModuleName}, File storages section: reconstruct file storage definitions and fix broken references.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Notifiers", TreeAiActionKind.Reconstruct, "module-notifiers",
					"In module {ModuleName}, Notifiers section: reconstruct notifier definitions and fix broken configuration.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Formats", TreeAiActionKind.Reconstruct, "module-formats",
					"In module {ModuleName}, Formats section: reconstruct value formatting definitions and align them with field usage.",
					TreeAiPromptCatalog.InfrastructureTools, item ),
				CreatePromptAction( "Wizards", TreeAiActionKind.Reconstruct, "module-wizards",
					"Reconstruct wizards only: repair empty/broken wizards for domain entities. Do not recreate queries/screens unless required for wizard repair.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item )
			};

			return TreeContextCommandItem.SubMenu( "Reconstruct", items, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Reconstruct counterpart of BuildUiGenerateSubMenu. It uses the same four scope suffixes,
		/// so a caller passing the same prefix to both gets matching scopes that differ only by
		/// kind.
		/// </summary>
		protected TreeContextCommandItem BuildUiReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-ui",
					"Reconstruct UI artifacts for the open module: ensure query/wizard/screen exist for each domain entity and repair broken screen/wizard wiring where needed.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Queries", TreeAiActionKind.Reconstruct, $"{scopePrefix}-queries",
					"Reconstruct data queries only: repair sparse or broken queries for domain entities. Do not recreate wizards/screens unless required for query repair.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Wizards", TreeAiActionKind.Reconstruct, $"{scopePrefix}-wizards",
					"Reconstruct wizards only: repair empty/broken wizards for domain entities. Do not recreate queries/screens unless required for wizard repair.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Screens", TreeAiActionKind.Reconstruct, $"{scopePrefix}-screens",
					"Reconstruct screens only: ensure layouts, fields, and actions are complete for domain entity screens.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Generate submenu for an Entities section. Its templates name {ModuleName} and restrict
		/// the work to that section, so the module name is resolved from the clicked item when the
		/// command runs.
		/// </summary>
		protected TreeContextCommandItem BuildEntitiesSectionGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-ui",
					"In module {ModuleName}, Entities section only: generate missing query, wizard, and screen for each entity listed under Entities. Do not change artifacts outside this module's Entities tree folder.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Queries", TreeAiActionKind.Generate, $"{scopePrefix}-queries",
					"In module {ModuleName}, Entities section only: generate missing data queries for entities under Entities. Do not create wizards, screens, or queries outside Entities.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Wizards", TreeAiActionKind.Generate, $"{scopePrefix}-wizards",
					"In module {ModuleName}, Entities section only: generate missing wizards for entities under Entities. Do not create queries, screens, or wizards outside Entities.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Screens", TreeAiActionKind.Generate, $"{scopePrefix}-screens",
					"In module {ModuleName}, Entities section only: generate missing screens for entities under Entities. Do not create queries, wizards, or screens outside Entities.",
					TreeAiPromptCatalog.EnsureUiTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Reconstruct counterpart of the Entities Generate submenu, with the same "-ui",
		/// "-queries", "-wizards" and "-screens" suffixes and the repair tool set.
		/// </summary>
		protected TreeContextCommandItem BuildEntitiesSectionReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-ui",
					"In module {ModuleName}, Entities section only: reconstruct query/wizard/screen for entities under Entities and repair broken wiring. Do not modify unrelated module artifacts outside Entities.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Queries", TreeAiActionKind.Reconstruct, $"{scopePrefix}-queries",
					"In module {ModuleName}, Entities section only: reconstruct data queries for entities under Entities. Do not recreate wizards/screens unless required for query repair.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Wizards", TreeAiActionKind.Reconstruct, $"{scopePrefix}-wizards",
					"In module {ModuleName}, Entities section only: reconstruct wizards for entities under Entities.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Screens", TreeAiActionKind.Reconstruct, $"{scopePrefix}-screens",
					"In module {ModuleName}, Entities section only: reconstruct screens for entities under Entities.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Queries-section Generate entries use "-all" and "-missing" suffixes instead of the "-ui"
		/// style used by the UI and Entities builders.
		/// </summary>
		protected TreeContextCommandItem BuildQueriesSectionGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-all",
					"In module {ModuleName}, Queries section only: generate missing data queries for entities in this module that lack a query. Do not create wizards or screens.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Missing", TreeAiActionKind.Generate, $"{scopePrefix}-missing",
					"In module {ModuleName}, Queries section only: create queries for entities that have no query artifact yet. Skip entities that already have a query under Queries.",
					TreeAiPromptCatalog.EnsureUiTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Three Queries-section Reconstruct entries ("-all", "-broken", "-fields"), all using the
		/// repair tool set.
		/// </summary>
		protected TreeContextCommandItem BuildQueriesSectionReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-all",
					"In module {ModuleName}, Queries section only: reconstruct all data queries listed under Queries. Do not modify wizards or screens.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Broken", TreeAiActionKind.Reconstruct, $"{scopePrefix}-broken",
					"In module {ModuleName}, Queries section only: repair broken or sparse query definitions under Queries.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Fields", TreeAiActionKind.Reconstruct, $"{scopePrefix}-fields",
					"In module {ModuleName}, Queries section only: sync query fields with bound entities for queries under Queries.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// The "Tabs / actions" entry switches to ScreenTools, while the other two entries use
		/// EnsureUiTools.
		/// </summary>
		protected TreeContextCommandItem BuildScreensSectionGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-all",
					"In module {ModuleName}, Screens section only: generate missing screens for domain entities in this module. Do not create queries or wizards.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Missing", TreeAiActionKind.Generate, $"{scopePrefix}-missing",
					"In module {ModuleName}, Screens section only: create screens for entities that have no screen under Screens yet.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Tabs / actions", TreeAiActionKind.Generate, $"{scopePrefix}-tabs",
					"In module {ModuleName}, Screens section only: generate missing child tabs and standard actions on existing screens under Screens.",
					TreeAiPromptCatalog.ScreenTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Screens-section Reconstruct entries. "All" uses the repair tool set, while "Layout" and
		/// "Tabs / actions" use ScreenTools.
		/// </summary>
		protected TreeContextCommandItem BuildScreensSectionReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-all",
					"In module {ModuleName}, Screens section only: reconstruct all screens under Screens (layouts, fields, actions).",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Layout", TreeAiActionKind.Reconstruct, $"{scopePrefix}-layout",
					"In module {ModuleName}, Screens section only: fix incomplete screen layouts and sync block fields with bound queries for screens under Screens.",
					TreeAiPromptCatalog.ScreenTools, item ),
				CreatePromptAction( "Tabs / actions", TreeAiActionKind.Reconstruct, $"{scopePrefix}-tabs",
					"In module {ModuleName}, Screens section only: add missing tabs and CRUD/actions on screens under Screens.",
					TreeAiPromptCatalog.ScreenTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Wizards-section Generate entries ("-all", "-missing", "-pages"), all using
		/// EnsureUiTools.
		/// </summary>
		protected TreeContextCommandItem BuildWizardsSectionGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-all",
					"In module {ModuleName}, Wizards section only: generate missing wizards for domain entities in this module.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Missing", TreeAiActionKind.Generate, $"{scopePrefix}-missing",
					"In module {ModuleName}, Wizards section only: create wizards for entities that have no wizard under Wizards yet.",
					TreeAiPromptCatalog.EnsureUiTools, item ),
				CreatePromptAction( "Pages / controls", TreeAiActionKind.Generate, $"{scopePrefix}-pages",
					"In module {ModuleName}, Wizards section only: add missing wizard pages and property controls on existing wizards under Wizards.",
					TreeAiPromptCatalog.EnsureUiTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Wizards-section Reconstruct entries ("-all", "-broken", "-pages"), all using the repair
		/// tool set.
		/// </summary>
		protected TreeContextCommandItem BuildWizardsSectionReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-all",
					"In module {ModuleName}, Wizards section only: reconstruct all wizards under Wizards.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Broken", TreeAiActionKind.Reconstruct, $"{scopePrefix}-broken",
					"In module {ModuleName}, Wizards section only: repair empty or broken wizards under Wizards.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item ),
				CreatePromptAction( "Pages / controls", TreeAiActionKind.Reconstruct, $"{scopePrefix}-pages",
					"In module {ModuleName}, Wizards section only: ensure wizard pages/controls match related entity fields for wizards under Wizards.",
					TreeAiPromptCatalog.EnsureUiRepairTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Processes-section Generate entries all use WorkflowCreateTools. The Reconstruct
		/// counterpart below uses WorkflowTools instead.
		/// </summary>
		protected TreeContextCommandItem BuildProcessesSectionGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-all",
					"In module {ModuleName}, Processes section only: create missing Processes for domain entities. Use human_task/status_change; keep skeleton Start.",
					TreeAiPromptCatalog.WorkflowCreateTools, item ),
				CreatePromptAction( "Missing", TreeAiActionKind.Generate, $"{scopePrefix}-missing",
					"In module {ModuleName}, Processes section only: create Processes for entities that have no Process under Processes yet.",
					TreeAiPromptCatalog.WorkflowCreateTools, item ),
				CreatePromptAction( "Steps", TreeAiActionKind.Generate, $"{scopePrefix}-steps",
					"In module {ModuleName}, Processes section only: add missing business steps to incomplete Processes under Processes (never a second Start).",
					TreeAiPromptCatalog.WorkflowCreateTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Processes-section Reconstruct entries ("-all", "-steps", "-transitions"). "-steps" is
		/// also used by the Generate counterpart, and the two are told apart only by kind.
		/// </summary>
		protected TreeContextCommandItem BuildProcessesSectionReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-all",
					"In module {ModuleName}, Processes section only: reconstruct all Processes under Processes.",
					TreeAiPromptCatalog.WorkflowTools, item ),
				CreatePromptAction( "Steps", TreeAiActionKind.Reconstruct, $"{scopePrefix}-steps",
					"In module {ModuleName}, Processes section only: complete incomplete step configuration in Processes under Processes.",
					TreeAiPromptCatalog.WorkflowTools, item ),
				CreatePromptAction( "Transitions", TreeAiActionKind.Reconstruct, $"{scopePrefix}-transitions",
					"In module {ModuleName}, Processes section only: fix missing transitions and duplicate Starts in Processes under Processes.",
					TreeAiPromptCatalog.WorkflowTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Digital workers Generate entries all use AgentCreateTools. The Reconstruct counterpart
		/// below uses AgentTools.
		/// </summary>
		protected TreeContextCommandItem BuildAgentsSectionGenerateSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Generate", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Generate, $"{scopePrefix}-all",
					"In module {ModuleName}, Digital workers section only: create missing Digital Workers for this module's domain.",
					TreeAiPromptCatalog.AgentCreateTools, item ),
				CreatePromptAction( "Missing", TreeAiActionKind.Generate, $"{scopePrefix}-missing",
					"In module {ModuleName}, Digital workers section only: create Digital Workers that are still missing under Digital workers.",
					TreeAiPromptCatalog.AgentCreateTools, item ),
				CreatePromptAction( "Policy", TreeAiActionKind.Generate, $"{scopePrefix}-policy",
					"In module {ModuleName}, Digital workers section only: complete policy markdown for Digital Workers under Digital workers that lack Role/Task/Rules/Fallback.",
					TreeAiPromptCatalog.AgentCreateTools, item )
			}, TreeContextMenuIcons.Generate );
		}

		/// <summary>
		/// Digital workers Reconstruct entries ("-all", "-policy", "-allowlist"). "-policy" is
		/// shared with the Generate submenu and is distinguished by kind.
		/// </summary>
		protected TreeContextCommandItem BuildAgentsSectionReconstructSubMenu( ITreeItemViewModel item, string scopePrefix )
		{
			return TreeContextCommandItem.SubMenu( "Reconstruct", new List<TreeContextCommandItem>
			{
				CreatePromptAction( "All", TreeAiActionKind.Reconstruct, $"{scopePrefix}-all",
					"In module {ModuleName}, Digital workers section only: reconstruct all Digital Workers under Digital workers.",
					TreeAiPromptCatalog.AgentTools, item ),
				CreatePromptAction( "Policy", TreeAiActionKind.Reconstruct, $"{scopePrefix}-policy",
					"In module {ModuleName}, Digital workers section only: reconstruct policy markdown for Digital Workers under Digital workers.",
					TreeAiPromptCatalog.AgentTools, item ),
				CreatePromptAction( "Allowlist", TreeAiActionKind.Reconstruct, $"{scopePrefix}-allowlist",
					"In module {ModuleName}, Digital workers section only: rebuild allowlists for Digital Workers under Digital workers using cc_list_actions_catalog.",
					TreeAiPromptCatalog.AgentTools, item )
			}, TreeContextMenuIcons.Reconstruct );
		}

		/// <summary>
		/// Supplies the entity name when CreateActionItem is given none. Derived providers can
		/// override it to choose a different name.
		/// </summary>
		protected virtual string ResolveEntityName( ITreeItemViewModel item )
		{
			var name = item?.Properties?.Model?.Name;
			// A null, empty or whitespace model name falls back to the display name. A null item
			// gives null. For example, a model named "Order" shown as "Orders (3)" yields "Order",
			// while a blank model name yields "Orders (3)".
			return string.IsNullOrWhiteSpace( name ) ? item?.DisplayName : name;
		}
	}
}
