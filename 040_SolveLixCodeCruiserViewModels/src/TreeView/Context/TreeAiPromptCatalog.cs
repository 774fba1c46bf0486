/*
 * Holds the fixed prompt texts and tool-name lists for AI tree-menu actions. Constants starting
 * with Gen ask for missing artifacts to be created; those starting with Rec ask for existing ones
 * to be rebuilt or repaired. The texts come in several scopes: the open module as a whole, one
 * entity through {EntityName}, one module section through {ModuleName}, or both together. The
 * placeholders stay literal in this class and nothing here fills them in. The string arrays at the
 * end name the tools a prompt may call, and can be passed where
 * TreeAiEntityTargets.BuildByEntitySubMenu takes preferred tools alongside a prompt template.
 */
namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>
/// Being internal, the class is visible only within this assembly, so the texts can be reworded
/// without affecting other assemblies that reference it.
/// </summary>
internal static class TreeAiPromptCatalog
{
    /// <summary>
    /// Covers query, wizard and screen for every non-system entity at once. Unlike the narrower Gen
    /// texts that follow, it tells the agent not to ask for confirmation and names the argument
    /// values dryRun=false and confirmed=true.
    /// </summary>
    public const string GenAllUi =
        "Generate all missing queries, wizards, and screens for every non-system entity in the open module. Do not ask for confirmation; apply with dryRun=false and confirmed=true.";

    /// <summary>
    /// GenQueries, GenWizards and GenScreens each allow one artifact kind and forbid the other two,
    /// so between them they split GenAllUi's work by kind.
    /// </summary>
    public const string GenQueries =
        "Generate missing data queries only for every non-system entity that does not have one yet. Do not create wizards or screens.";

    public const string GenWizards =
        "Generate missing wizards only for every non-system entity that does not have one yet. Do not create queries or screens.";

    public const string GenScreens =
        "Generate missing screens only for every non-system entity that does not have one yet. Do not create queries or wizards.";

    /// <summary>
    /// States the process rules that recur through later texts: steps of kind human_task or
    /// status_change, the skeleton Start kept, and Start connected to the first step.
    /// </summary>
    public const string GenProcesses =
        "Create Processes for domain entities that need approval/status flow and do not have one yet. Use human_task/status_change; keep skeleton Start; connect start→first step.";

    /// <summary>
    /// Speaks of the open project's domain rather than the module, and tells the agent to skip
    /// agents that already exist, so running it again should not add duplicates.
    /// </summary>
    public const string GenAgents =
        "Create Digital Workers needed for the open project's domain (parameters, full policy MD, allowlist from the actions catalog). Skip agents that already exist.";

    /// <summary>
    /// The first text that uses {EntityName}. The placeholder appears three times, once inside the
    /// entityNames=['…'] argument, so the filled-in name becomes a tool argument as well as prose.
    /// Both tools it names, cc_ensure_missing_entity_artifacts and cc_create_workflow, are in
    /// EnsureUiWithProcessTools.
    /// </summary>
    public const string GenByEntityUi =
        "Generate missing query, wizard, screen, and Process workflow for entity {EntityName} only. Pass entityNames=['{EntityName}'] to cc_ensure_missing_entity_artifacts for UI; then create Process via cc_create_workflow (reuse Start id start; add human_task/status_change steps; never a second Start; connect start→first step).";

    /// <summary>
    /// Has the same UI scope as GenByEntityUi but explicitly excludes Processes and Digital
    /// Workers. The only tool it names is the one listed in EnsureUiTools.
    /// </summary>
    public const string GenByEntityUiNoProcess =
        "Generate missing query, wizard, and screen for entity {EntityName} only. Pass entityNames=['{EntityName}'] to cc_ensure_missing_entity_artifacts. Do not create Processes or Digital Workers.";

    /// <summary>
    /// GenByEntityQuery, GenByEntityWizard and GenByEntityScreen each pass entityNames but narrow
    /// the work to a single artifact kind. Unlike GenByEntityUi, they do not name the tool.
    /// </summary>
    public const string GenByEntityQuery =
        "Generate a missing data query for entity {EntityName} only (no wizard/screen). Pass entityNames=['{EntityName}'] and limit to query artifacts.";

    public const string GenByEntityWizard =
        "Generate a missing wizard for entity {EntityName} only (no query/screen). Pass entityNames=['{EntityName}'] and limit to wizard artifacts.";

    public const string GenByEntityScreen =
        "Generate a missing screen for entity {EntityName} only (no query/wizard). Pass entityNames=['{EntityName}'] and limit to screen artifacts.";

    /// <summary>
    /// Repeats the single-Start rule for one entity, and its hint to bind an existing agent matches
    /// cc_list_agents and cc_bind_step_agent in WorkflowCreateTools.
    /// </summary>
    public const string GenByEntityWorkflow =
        "Create a Process workflow for entity {EntityName}. Reuse skeleton Start (id start); add business steps as human_task/status_change (never a second Start); connect start→first step; bind an existing agent when relevant.";

    /// <summary>
    /// Bounds agent autonomy to the range A0–A3 and names cc_list_actions_catalog, which both
    /// AgentTools and AgentCreateTools contain.
    /// </summary>
    public const string GenByEntityAgent =
        "Create or complete a Digital Worker appropriate for entity {EntityName}: parameters (autonomy A0–A3), structured policy MD, and concrete allowlist from cc_list_actions_catalog.";

    /// <summary>
    /// A Rec text that also tells the agent to ensure artifacts exist, so a reconstruct run may
    /// create missing ones as well as repair.
    /// </summary>
    public const string RecAllUi =
        "Reconstruct UI artifacts for the open module: ensure query/wizard/screen exist for each domain entity and repair broken screen/wizard wiring where needed.";

    /// <summary>
    /// RecQueries and RecWizards may touch other artifact kinds only when the repair needs it.
    /// RecScreens, below, has no such clause.
    /// </summary>
    public const string RecQueries =
        "Reconstruct data queries only: repair sparse or broken queries for domain entities. Do not recreate wizards/screens unless required for query repair.";

    public const string RecWizards =
        "Reconstruct wizards only: repair empty/broken wizards for domain entities. Do not recreate queries/screens unless required for wizard repair.";

    public const string RecScreens =
        "Reconstruct screens only: ensure layouts, fields, and actions are complete for domain entity screens.";

    /// <summary>
    /// States the invariant of exactly one Start per workflow, the counterpart of "never a second
    /// Start" in the Gen texts.
    /// </summary>
    public const string RecProcesses =
        "Reconstruct all Processes: fix duplicate Starts, missing transitions, and incomplete step configuration. Keep exactly one Start per workflow.";

    /// <summary>
    /// Names the four policy sections Role/Task/Rules/Fallback, the same four that
    /// GenAgentsSectionPolicy checks for.
    /// </summary>
    public const string RecAgents =
        "Reconstruct all Digital Workers: complete policy markdown (Role/Task/Rules/Fallback), allowlists from cc_list_actions_catalog, and parameters (autonomy A0–A3).";

    /// <summary>
    /// RecByEntityUi and RecByEntityUiNoProcess mirror the Gen pair at 104 and 107: one includes
    /// the Process workflow, the other forbids Processes and Digital Workers.
    /// </summary>
    public const string RecByEntityUi =
        "Reconstruct UI and Process for entity {EntityName}: ensure query/wizard/screen, fix layout/actions if incomplete, and reconstruct or create the Process workflow (exactly one Start). Pass entityNames=['{EntityName}'].";

    public const string RecByEntityUiNoProcess =
        "Reconstruct UI for entity {EntityName}: ensure query/wizard/screen and fix layout/actions if incomplete. Pass entityNames=['{EntityName}']. Do not create or reconstruct Processes or Digital Workers.";

    /// <summary>
    /// The single-kind Rec texts for one entity carry no entityNames clause, unlike their Gen
    /// counterparts.
    /// </summary>
    public const string RecByEntityQuery =
        "Reconstruct data query for entity {EntityName}: ensure fields match the entity and repair sparse/broken query definitions.";

    public const string RecByEntityWizard =
        "Reconstruct wizard for entity {EntityName}: ensure pages/controls match related entity fields; status fields use status controls where needed.";

    public const string RecByEntityScreen =
        "Reconstruct screen for entity {EntityName}: inspect layout, add missing CRUD/actions/tabs, sync fields with the bound query.";

    /// <summary>
    /// "Find or create" means reconstructing a Process for an entity can also create one when none
    /// exists.
    /// </summary>
    public const string RecByEntityWorkflow =
        "Find or create the Process for entity {EntityName} and reconstruct steps/transitions/bindings. Keep exactly one Start.";

    public const string RecByEntityAgent =
        "Fully reconstruct the Digital Worker related to entity {EntityName}: parameters, structured policy MD, and concrete allowlist.";

    /// <summary>
    /// Uses a different placeholder, {Name}, for a wizard rather than an entity. A filler that
    /// replaces only {EntityName} and {ModuleName} would leave it unchanged.
    /// </summary>
    public const string RecSingleWizard =
        "Reconstruct wizard {Name}: ensure pages/controls match the related entity fields and status fields use status controls where needed.";

    /// <summary>
    /// Has no placeholder, so the text needs no context values before use.
    /// </summary>
    public const string RepairProject =
        "Repair broken project artifacts in the open module (wizards, screens, queries, orphan folders, action Id links).";

    /// <summary>
    /// From here, texts start "In module {ModuleName}, … section" and come as a Gen/Rec pair per
    /// module section. The Entities pair leaves External source entities alone, and those have
    /// their own pair next.
    /// </summary>
    public const string GenEntities =
        "In module {ModuleName}, Entities section: generate missing query, wizard, and screen for each domain entity. Do not modify External source entities.";

    public const string RecEntities =
        "In module {ModuleName}, Entities section: reconstruct query/wizard/screen for domain entities and repair broken entity wiring.";

    public const string GenExternalSourceEntities =
        "In module {ModuleName}, External source entities section: create or complete external source entity definitions that are still missing.";

    public const string RecExternalSourceEntities =
        "In module {ModuleName}, External source entities section: reconstruct external source entity definitions and fix broken bindings.";

    public const string GenProgrammability =
        "In module {ModuleName}, Programmability section: create missing client/server action services and global contexts needed by the domain.";

    public const string RecProgrammability =
        "In module {ModuleName}, Programmability section: reconstruct action services and global contexts; fix broken action/context wiring.";

    /// <summary>
    /// All three tool names it mentions, cc_create_enum, cc_add_enum_member and
    /// cc_create_custom_type, appear in TypeTools.
    /// </summary>
    public const string GenTypes =
        "In module {ModuleName}, Types section: create missing enums and custom types (status enums with members and colors, DTO custom types). Use cc_create_enum / cc_add_enum_member and cc_create_custom_type.";

    public const string RecTypes =
        "In module {ModuleName}, Types section: reconstruct enums (complete empty members, colors) and custom types; sync fields with usage across entities.";

    /// <summary>
    /// Both Connections texts exclude one named connection kind, the same kind that GenAllModule
    /// and RecAllModule skip.
    /// </summary>
    public const string GenConnections =
        "In module {ModuleName}, Connections section: ensure required database connections exist for the module. Do not create Azure connections.";

    public const string RecConnections =
        "In module {ModuleName}, Connections section: reconstruct database connection settings. Skip Azure connections.";

    public const string GenFileStorages =
        "In module {ModuleName}, File storages section: create missing file storage definitions referenced by the domain.";

    public const string RecFileStorages =
        "In module {ModuleName}, File storages section: reconstruct file storage definitions and fix broken references.";

    public const string GenNotifiers =
        "In module {ModuleName}, Notifiers section: create missing notifier definitions for the domain.";

    public const string RecNotifiers =
        "In module {ModuleName}, Notifiers section: reconstruct notifier definitions and fix broken configuration.";

    public const string GenFormats =
        "In module {ModuleName}, Formats section: create missing value formatting definitions used by entity fields.";

    public const string RecFormats =
        "In module {ModuleName}, Formats section: reconstruct value formatting definitions and align them with field usage.";

    /// <summary>
    /// These "Entities section only" variants are stricter than GenEntities and RecEntities: they
    /// forbid changes outside the module's Entities folder, and some also forbid artifact kinds
    /// other than the one requested.
    /// </summary>
    public const string GenEntitiesSectionAllUi =
        "In module {ModuleName}, Entities section only: generate missing query, wizard, and screen for each entity listed under Entities. Do not change artifacts outside this module's Entities tree folder.";

    public const string GenEntitiesSectionQueries =
        "In module {ModuleName}, Entities section only: generate missing data queries for entities under Entities. Do not create wizards, screens, or queries outside Entities.";

    public const string GenEntitiesSectionWizards =
        "In module {ModuleName}, Entities section only: generate missing wizards for entities under Entities. Do not create queries, screens, or wizards outside Entities.";

    public const string GenEntitiesSectionScreens =
        "In module {ModuleName}, Entities section only: generate missing screens for entities under Entities. Do not create queries, wizards, or screens outside Entities.";

    public const string RecEntitiesSectionAllUi =
        "In module {ModuleName}, Entities section only: reconstruct query/wizard/screen for entities under Entities and repair broken wiring. Do not modify unrelated module artifacts outside Entities.";

    public const string RecEntitiesSectionQueries =
        "In module {ModuleName}, Entities section only: reconstruct data queries for entities under Entities. Do not recreate wizards/screens unless required for query repair.";

    public const string RecEntitiesSectionWizards =
        "In module {ModuleName}, Entities section only: reconstruct wizards for entities under Entities.";

    public const string RecEntitiesSectionScreens =
        "In module {ModuleName}, Entities section only: reconstruct screens for entities under Entities.";

    /// <summary>
    /// GenByEntityUiSection and RecByEntityUiSection carry both placeholders, so both the module
    /// name and the entity name must be filled in.
    /// </summary>
    public const string GenByEntityUiSection =
        "In module {ModuleName}, Entities section: generate missing query, wizard, and screen for entity {EntityName} only. Pass entityNames=['{EntityName}'].";

    public const string RecByEntityUiSection =
        "In module {ModuleName}, Entities section: reconstruct query/wizard/screen for entity {EntityName} only. Pass entityNames=['{EntityName}'].";

    /// <summary>
    /// The Queries section offers three Gen variants (all, missing only, complete sparse ones) and
    /// three Rec variants (all, broken, field sync). The Screens, Wizards, Processes and Digital
    /// workers sections that follow use the same three-way split.
    /// </summary>
    public const string GenQueriesSectionAll =
        "In module {ModuleName}, Queries section only: generate missing data queries for entities in this module that lack a query. Do not create wizards or screens.";

    /// <summary>
    /// Existence is judged by a query artifact under Queries, so entities that already have one
    /// there are skipped.
    /// </summary>
    public const string GenQueriesSectionMissing =
        "In module {ModuleName}, Queries section only: create queries for entities that have no query artifact yet. Skip entities that already have a query under Queries.";

    public const string GenQueriesSectionIncomplete =
        "In module {ModuleName}, Queries section only: complete sparse query definitions under Queries (add missing fields from the bound entity). Do not create new wizards or screens.";

    public const string RecQueriesSectionAll =
        "In module {ModuleName}, Queries section only: reconstruct all data queries listed under Queries. Do not modify wizards or screens.";

    public const string RecQueriesSectionBroken =
        "In module {ModuleName}, Queries section only: repair broken or sparse query definitions under Queries.";

    public const string RecQueriesSectionFields =
        "In module {ModuleName}, Queries section only: sync query fields with bound entities for queries under Queries.";

    public const string GenByEntityQuerySection =
        "In module {ModuleName}, Queries section: generate a missing data query for entity {EntityName} only.";

    public const string RecByEntityQuerySection =
        "In module {ModuleName}, Queries section: reconstruct data query for entity {EntityName} only.";

    public const string GenScreensSectionAll =
        "In module {ModuleName}, Screens section only: generate missing screens for domain entities in this module. Do not create queries or wizards.";

    public const string GenScreensSectionMissing =
        "In module {ModuleName}, Screens section only: create screens for entities that have no screen under Screens yet.";

    /// <summary>
    /// Works on screens that already exist, adding child tabs and standard actions rather than
    /// creating screens.
    /// </summary>
    public const string GenScreensSectionTabsActions =
        "In module {ModuleName}, Screens section only: generate missing child tabs and standard actions on existing screens under Screens.";

    public const string RecScreensSectionAll =
        "In module {ModuleName}, Screens section only: reconstruct all screens under Screens (layouts, fields, actions).";

    public const string RecScreensSectionLayout =
        "In module {ModuleName}, Screens section only: fix incomplete screen layouts and sync block fields with bound queries for screens under Screens.";

    public const string RecScreensSectionTabsActions =
        "In module {ModuleName}, Screens section only: add missing tabs and CRUD/actions on screens under Screens.";

    public const string GenByEntityScreenSection =
        "In module {ModuleName}, Screens section: generate a missing screen for entity {EntityName} only.";

    public const string RecByEntityScreenSection =
        "In module {ModuleName}, Screens section: reconstruct screen for entity {EntityName} only.";

    public const string GenWizardsSectionAll =
        "In module {ModuleName}, Wizards section only: generate missing wizards for domain entities in this module.";

    public const string GenWizardsSectionMissing =
        "In module {ModuleName}, Wizards section only: create wizards for entities that have no wizard under Wizards yet.";

    /// <summary>
    /// Adds pages and property controls to wizards that already exist instead of creating new
    /// wizards.
    /// </summary>
    public const string GenWizardsSectionPagesControls =
        "In module {ModuleName}, Wizards section only: add missing wizard pages and property controls on existing wizards under Wizards.";

    public const string RecWizardsSectionAll =
        "In module {ModuleName}, Wizards section only: reconstruct all wizards under Wizards.";

    public const string RecWizardsSectionBroken =
        "In module {ModuleName}, Wizards section only: repair empty or broken wizards under Wizards.";

    public const string RecWizardsSectionPagesControls =
        "In module {ModuleName}, Wizards section only: ensure wizard pages/controls match related entity fields for wizards under Wizards.";

    public const string GenByEntityWizardSection =
        "In module {ModuleName}, Wizards section: generate a missing wizard for entity {EntityName} only.";

    public const string RecByEntityWizardSection =
        "In module {ModuleName}, Wizards section: reconstruct wizard for entity {EntityName} only.";

    public const string GenProcessesSectionAll =
        "In module {ModuleName}, Processes section only: create missing Processes for domain entities. Use human_task/status_change; keep skeleton Start.";

    public const string GenProcessesSectionMissing =
        "In module {ModuleName}, Processes section only: create Processes for entities that have no Process under Processes yet.";

    /// <summary>
    /// Adds steps only to incomplete Processes and repeats the one-Start rule, so it never creates
    /// a Process.
    /// </summary>
    public const string GenProcessesSectionSteps =
        "In module {ModuleName}, Processes section only: add missing business steps to incomplete Processes under Processes (never a second Start).";

    public const string RecProcessesSectionAll =
        "In module {ModuleName}, Processes section only: reconstruct all Processes under Processes.";

    public const string RecProcessesSectionSteps =
        "In module {ModuleName}, Processes section only: complete incomplete step configuration in Processes under Processes.";

    /// <summary>
    /// This is the one Processes section text that asks for duplicate Starts to be fixed.
    /// </summary>
    public const string RecProcessesSectionTransitions =
        "In module {ModuleName}, Processes section only: fix missing transitions and duplicate Starts in Processes under Processes.";

    public const string GenByEntityWorkflowSection =
        "In module {ModuleName}, Processes section: create Process workflow for entity {EntityName} only.";

    public const string RecByEntityWorkflowSection =
        "In module {ModuleName}, Processes section: reconstruct Process for entity {EntityName} only.";

    public const string GenAgentsSectionAll =
        "In module {ModuleName}, Digital workers section only: create missing Digital Workers for this module's domain.";

    public const string GenAgentsSectionMissing =
        "In module {ModuleName}, Digital workers section only: create Digital Workers that are still missing under Digital workers.";

    /// <summary>
    /// Finds a policy incomplete by the absence of the four sections Role/Task/Rules/Fallback.
    /// </summary>
    public const string GenAgentsSectionPolicy =
        "In module {ModuleName}, Digital workers section only: complete policy markdown for Digital Workers under Digital workers that lack Role/Task/Rules/Fallback.";

    public const string RecAgentsSectionAll =
        "In module {ModuleName}, Digital workers section only: reconstruct all Digital Workers under Digital workers.";

    public const string RecAgentsSectionPolicy =
        "In module {ModuleName}, Digital workers section only: reconstruct policy markdown for Digital Workers under Digital workers.";

    /// <summary>
    /// Rebuilds allowlists from cc_list_actions_catalog, a tool that both agent tool lists provide.
    /// </summary>
    public const string RecAgentsSectionAllowlist =
        "In module {ModuleName}, Digital workers section only: rebuild allowlists for Digital Workers under Digital workers using cc_list_actions_catalog.";

    public const string GenByEntityAgentSection =
        "In module {ModuleName}, Digital workers section: create or complete Digital Worker for entity {EntityName} domain context.";

    public const string RecByEntityAgentSection =
        "In module {ModuleName}, Digital workers section: reconstruct Digital Worker related to entity {EntityName}.";

    /// <summary>
    /// Unlike the texts above, GenAllModule and RecAllModule are expression-bodied static
    /// properties rather than const, so they cannot be used where a constant is required, such as
    /// attribute arguments or case labels. Both list ten sections and skip Processes, Digital
    /// workers, Controls and one connection kind, leaving those to their own section texts.
    /// </summary>
    public static string GenAllModule =>
        "In module {ModuleName}: generate all missing artifacts across every module section (Entities UI, Queries, Screens, Wizards, Types, Formats, Connections, File storages, Notifiers, Programmability). Skip Processes, Digital workers, Controls and Azure connections.";

    public static string RecAllModule =>
        "In module {ModuleName}: reconstruct and repair artifacts across every module section (Entities UI, Queries, Screens, Wizards, Types, Formats, Connections, File storages, Notifiers, Programmability). Skip Processes, Digital workers, Controls and Azure connections.";

    /// <summary>
    /// Each array is one shared instance: readonly fixes the reference, not the elements. A
    /// string[] converts to the IReadOnlyList&lt;string&gt; that BuildByEntitySubMenu takes as
    /// preferredTools.
    /// </summary>
    public static readonly string[] EnsureUiTools =
    [
        "cc_ensure_missing_entity_artifacts"
    ];

    /// <summary>
    /// The same tool as EnsureUiTools plus cc_repair_project_artifacts.
    /// </summary>
    public static readonly string[] EnsureUiRepairTools =
    [
        "cc_ensure_missing_entity_artifacts",
        "cc_repair_project_artifacts"
    ];

    /// <summary>
    /// Contains both tools GenByEntityUi names, together with the step, transition, agent-binding
    /// and validation tools its workflow part needs.
    /// </summary>
    public static readonly string[] EnsureUiWithProcessTools =
    [
        "cc_ensure_missing_entity_artifacts",
        "cc_create_workflow",
        "cc_add_workflow_step",
        "cc_add_workflow_transition",
        "cc_update_workflow_step",
        "cc_list_agents",
        "cc_bind_step_agent",
        "cc_validate_workflow"
    ];

    /// <summary>
    /// Compared with EnsureUiWithProcessTools, it adds the repair tool and the workflow list and
    /// describe tools, so existing Processes can be found first, and it drops cc_list_agents.
    /// </summary>
    public static readonly string[] EnsureUiWithProcessRepairTools =
    [
        "cc_ensure_missing_entity_artifacts",
        "cc_repair_project_artifacts",
        "cc_list_workflows",
        "cc_describe_workflow",
        "cc_create_workflow",
        "cc_add_workflow_step",
        "cc_add_workflow_transition",
        "cc_update_workflow_step",
        "cc_bind_step_agent",
        "cc_validate_workflow"
    ];

    /// <summary>
    /// Has no cc_create_workflow, so with this list the agent can only edit Processes that already
    /// exist.
    /// </summary>
    public static readonly string[] WorkflowTools =
    [
        "cc_list_workflows",
        "cc_describe_workflow",
        "cc_add_workflow_step",
        "cc_add_workflow_transition",
        "cc_update_workflow_step",
        "cc_bind_step_agent",
        "cc_validate_workflow"
    ];

    /// <summary>
    /// Has the create tool plus cc_list_entities and cc_list_agents, but no workflow list or
    /// describe tools.
    /// </summary>
    public static readonly string[] WorkflowCreateTools =
    [
        "cc_list_entities",
        "cc_create_workflow",
        "cc_add_workflow_step",
        "cc_add_workflow_transition",
        "cc_update_workflow_step",
        "cc_list_agents",
        "cc_bind_step_agent",
        "cc_validate_workflow"
    ];

    /// <summary>
    /// AgentTools works on existing agents (list, describe, update). AgentCreateTools, below, swaps
    /// list and describe for cc_create_agent.
    /// </summary>
    public static readonly string[] AgentTools =
    [
        "cc_list_agents",
        "cc_describe_agent",
        "cc_update_agent",
        "cc_update_agent_policy",
        "cc_set_agent_allowlist",
        "cc_list_actions_catalog"
    ];

    public static readonly string[] AgentCreateTools =
    [
        "cc_create_agent",
        "cc_update_agent",
        "cc_update_agent_policy",
        "cc_set_agent_allowlist",
        "cc_list_actions_catalog"
    ];

    /// <summary>
    /// RepairTools and InfrastructureTools hold the same two names in the same order, as separate
    /// arrays.
    /// </summary>
    public static readonly string[] RepairTools =
    [
        "cc_repair_project_artifacts",
        "cc_repair_known_yaml_issues"
    ];

    /// <summary>
    /// Covers layout inspection, block field sync, actions and child grid tabs, the operations that
    /// the Screens section Rec texts ask for.
    /// </summary>
    public static readonly string[] ScreenTools =
    [
        "cc_describe_screen_layout",
        "cc_sync_screen_block_fields",
        "cc_add_screen_action",
        "cc_add_child_grid_tab",
        "cc_repair_project_artifacts"
    ];

    /// <summary>
    /// Lists, creates and adds members or fields for both enums and custom types.
    /// </summary>
    public static readonly string[] TypeTools =
    [
        "cc_list_enums",
        "cc_create_enum",
        "cc_add_enum_member",
        "cc_list_custom_types",
        "cc_create_custom_type",
        "cc_add_custom_type_field"
    ];

    /// <summary>
    /// Creates client and server action services, single actions and action contexts, with the
    /// project repair tool included.
    /// </summary>
    public static readonly string[] ProgrammabilityTools =
    [
        "cc_create_client_action_service",
        "cc_create_server_action_service",
        "cc_create_client_action",
        "cc_create_server_action",
        "cc_create_action_context",
        "cc_repair_project_artifacts"
    ];

    public static readonly string[] InfrastructureTools =
    [
        "cc_repair_project_artifacts",
        "cc_repair_known_yaml_issues"
    ];
}
