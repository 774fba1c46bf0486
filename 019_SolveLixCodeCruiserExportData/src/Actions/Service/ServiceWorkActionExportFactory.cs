/*
 * Turns the actions configured on a screen and its nested items into ActionExport objects.
 * GetScreenActions walks the screen's descendants and the screen itself, and hands each owner to
 * GetActions. GetActions resolves each action item through the context, flattens groups, and
 * switches on ActionType to build a concrete export whose OwnerName is the resolved owner's code
 * name. Every name, service, wizard and owner lookup goes through IServiceWorkActionExportContext,
 * the only state the methods share. A block region that yields exports but has no Refresh action
 * gets a synthesized "Refresh" export appended.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service
{
	internal static class ServiceWorkActionExportFactory
	{
		/// <summary>
		/// Each descendant's exports are materialized with ToArray, but the outer query stays lazy,
		/// so the context is called only when the caller enumerates. When the screen itself has
		/// actions, its exports come first, and Union drops any later export equal to an earlier
		/// one under ActionExport's equality.
		/// </summary>
		public static IEnumerable<ActionExport> GetScreenActions(Screen screen, IServiceWorkActionExportContext context) {
			var actions = screen.Children
				.Recursive()
				.Where(item => item.HasActions)
				.Select(item => GetActions(item, context).ToArray())
				.SelectMany(s => s);
			if (screen.HasActions)
				actions = GetActions(screen, context).Union(actions);
			return actions;
		}

		/// <summary>
		/// The capacity is only a hint: a group item can expand to several exports and an
		/// unresolved item to none.
		/// </summary>
		public static IEnumerable<ActionExport> GetActions(IActionOwner owner, IServiceWorkActionExportContext context) {
			var actions = new List<ActionExport>(owner.Actions.Count);
			foreach (var actionItem in owner.Actions)
				actions.AddRange(GetActions(owner, actionItem, context));

			// If no item produced an export, the owner gets an empty list and no synthesized
			// refresh.
			if (actions.Count == 0)
				return actions;

			// The extra refresh goes through the same resolution path as configured items.
			// Example: a region whose only item is a DeleteEntity action yields a Delete export
			// followed by a Refresh export.
			if (owner is BlockRegion && owner.Actions.OfType<ActionBase>().All(a => a.ActionType != ActionType.Refresh))
				actions.AddRange(GetActions(owner, new RefreshAction { Name = "Refresh" }, context));

			return actions;
		}

		/// <summary>
		/// This is an iterator, so ResolveActionItem does not run until enumeration. The context
		/// may substitute the item, and a null result means it is skipped.
		/// </summary>
		private static IEnumerable<ActionExport> GetActions(IActionOwner owner, IActionItem actionItem, IServiceWorkActionExportContext context) {
			actionItem = context.ResolveActionItem(owner, actionItem);
			if (actionItem == null)
				yield break;

			// Groups are flattened recursively. Each nested item is resolved against the owner
			// from GetGroupOwner, so groups nest to any depth.
			if(actionItem.Type == WorkActionItemType.Group) {
				var actionGroup = (ActionGroup)actionItem;
				foreach (var item in actionGroup.Items)
					foreach (var groupActionExport in GetActions(context.GetGroupOwner(owner, actionGroup), item, context))
						yield return groupActionExport;
				yield break;
			}

			// Items that are neither groups nor ActionBase produce nothing.
			if (!(actionItem is ActionBase action))
				yield break;

			// The method name is computed from the bound owner, or the original one, before
			// ResolveOwner may replace it. The replaced owner supplies OwnerName and is used by
			// the later steps, so swapping these lines would change the generated names.
			owner = actionItem.BindedOwner ?? owner;
			var name = context.GetActionMethodName(owner, action);
			owner = context.ResolveOwner(owner, actionItem);
			switch (action.ActionType) {
				case ActionType.WizardCreateNew: {
						var createNewWizardAction = (WizardAction)action;
						var wizard = context.GetWizard(createNewWizardAction);
						var service = context.GetWizardService(createNewWizardAction);
						var inputs = CompileArguments(context, createNewWizardAction, out var dependsOnBlocks);
						// Of the three wizard kinds, only create-new sets SkipRefresh, and it sets
						// it to false.
						var export = new CreateNewWizardActionExport(name, wizard, service, context.GetCommonWizardService(), inputs, dependsOnBlocks) {
							SkipRefresh = false 
						};
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				case ActionType.WizardEdit: {
						var menuWizardAction = (WizardAction)action;
						var wizard = context.GetWizard(menuWizardAction);
						var service = context.GetWizardService(menuWizardAction);
						var inputs = CompileArguments(context, menuWizardAction, out var dependsOnBlocks);
						var export = new EditWizardActionExport(name, wizard, service, context.GetCommonWizardService(), inputs, dependsOnBlocks);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				case ActionType.WizardView: {
						var viewWizardAction = (WizardAction)action;
						var wizard = context.GetWizard(viewWizardAction);
						var service = context.GetWizardService(viewWizardAction);
						var inputs = CompileArguments(context, viewWizardAction, out var dependsOnBlocks);
						var export = new ViewWizardActionExport(name, wizard, service, context.GetCommonWizardService(), inputs, dependsOnBlocks);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				case ActionType.DeleteEntity: {
						var deleteAction = (DeleteEntityAction)action;
						var inputs = CompileArguments(context, deleteAction, out var dependsOnBlocks);
						var export = new DeleteActionExport(name, context.GetDomainManagementService(), inputs, dependsOnBlocks, deleteAction.Entity);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				// When the resolved owner is a BlockRegion, the refresh targets that region's
				// handled code name. Otherwise null is passed as the target list.
				case ActionType.Refresh: {
						var owningBlockRegion = owner as BlockRegion;
						var refreshAction = (RefreshAction)action;
						RefreshActionExport export;
						if (owningBlockRegion != null)
							export = new RefreshActionExport(name, new List<string>(1) {context.HandleName(owningBlockRegion.CodeName)});
						else
							export = new RefreshActionExport(name, null);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				// Only the report viewer service is needed here; no inputs or block dependencies
				// are compiled.
				case ActionType.OpenReports: {
						var reportsAction = (OpenReportsAction)action;
						var reportViewerService = context.GetReportViewerService();
						var export = new OpenReportsActionExport(name, reportViewerService);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				case ActionType.Report: {
						var readAction = (ReportAction)action;
						var inputs = CompileArguments(context, readAction, out var dependsOnBlocks);
						// The generated field name is the service code name converted with
						// ToCamelCase().
						var readActionService = new UsedService(context.GetCustomServerServiceNamespace(), readAction.Service.InterfaceCodeName, readAction.Service.CodeName.ToCamelCase());
						var runServerActionService = context.GetRunServerActionService();
						var messageBoxService = context.GetMessageBoxService();
						// Building the export is left to the context, which receives the handled
						// name of the report's implementation code name along with the compiled
						// inputs.
						var export = context.CreacteReportActionExport(readAction, name, readActionService, runServerActionService, messageBoxService, context.HandleName(readAction.Implementation.CodeName), inputs, dependsOnBlocks);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				case ActionType.ChangeStatus: {
						var changeStatusAction = (ChangeStatusAction)action;
						var inputs = CompileArguments(context, changeStatusAction, out var dependsOnBlocks);
						// The module's types manager resolves the status enum and is also passed
						// into the export.
						var manager = context.ExportContext.Module.GetTypesManager();
						var enumType = changeStatusAction.ResolveStatusEnum(manager);
						var export = new ChangeStatusActionExport(name, context.GetDomainManagementService(), inputs, dependsOnBlocks, changeStatusAction.Entity, changeStatusAction.StatusFieldName, changeStatusAction.StatusValue, enumType, manager);
						export.OwnerName = owner.CodeName;
						yield return export;
						break;
					}

				// Both custom kinds share one block. CustomServer uses the server service
				// namespace and passes the resolved owner to the context factory, while
				// CustomClient uses the client namespace and passes no owner. Both use the message
				// box service as their logs service.
				case ActionType.CustomClient:
				case ActionType.CustomServer: {
						UsedService service;
						List<string> dependsOnBlocks;
						String @namespace;
						InputDeclarations inputs;
						if (action.ActionType == ActionType.CustomServer) {
							var customServerAction = (CustomServerAction)action;
							inputs = CompileArguments(context, customServerAction, out dependsOnBlocks);
							service = new UsedService(context.GetCustomServerServiceNamespace(), customServerAction.Service.InterfaceCodeName, customServerAction.Service.CodeName.ToCamelCase());
							var runServerActionService = context.GetRunServerActionService();
							var customServerServiceLogs = context.GetMessageBoxService();
							var export = context.CreacteCustomServerActionExport(owner, customServerAction, name, service, runServerActionService, customServerServiceLogs, context.HandleName(customServerAction.Implementation.CodeName), inputs, dependsOnBlocks);
							export.OwnerName = owner.CodeName;
							yield return export;
						} else {
							var customClientAction = (CustomClientAction)action;
							inputs = CompileArguments(context, customClientAction, out dependsOnBlocks);
							@namespace = customClientAction.Service.InterfaceCodeName;
							var name1 = customClientAction.Service.CodeName.ToCamelCase();
							service = new UsedService(context.GetCustomClientServiceNamespace(), @namespace, name1);
							var customClientServiceLogs = context.GetMessageBoxService();
							var export = context.CreateCustomClientActionExport(customClientAction, name, service, customClientServiceLogs, context.HandleName(customClientAction.Implementation.CodeName), inputs, dependsOnBlocks);
							export.OwnerName = owner.CodeName;
							yield return export;
						}

						break;
					}

				// Because this is an iterator, the exception surfaces while the caller enumerates,
				// not when GetActions is called.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Dependencies are gathered first, then context.InputsConverter converts the action's own
		/// Inputs collection.
		/// </summary>
		private static InputDeclarations CompileArguments(IServiceWorkActionExportContext context, IAction action, out List<string> dependsOnBlocks) {
			dependsOnBlocks = GetDependsOnBlocks(action, context);
			return context.InputsConverter.GetInputExports(action, action.Inputs);
		}

		/// <summary>
		/// Returns the code names of the primary entity's key fields, in the key's field order.
		/// </summary>
		private static List<string> GetKeyColumns(BlockRegion blockRegion) =>
			blockRegion.ScreenBlock.DataSource.PrimaryEntity.Key.Fields.Select(f=>f.CodeName).ToList();

		/// <summary>
		/// Collects the handled names of regions referenced by RegionLink inputs, in first-seen
		/// order. Duplicates are checked after HandleName, so two regions that map to the same
		/// handled name appear once. Example: inputs linking A, B, A give [h(A), h(B)]. An action
		/// with no inputs gives an empty list.
		/// </summary>
		private static List<string> GetDependsOnBlocks(IAction action, IServiceWorkActionExportContext context)
		{
			var result = new List<string>();
			foreach (var input in action.Inputs)
			{
				if (input.Value.Type == InputValueType.RegionLink)
				{
					var inputValue = (RegionLinkInputValue)input.Value;
					var name = context.HandleName(inputValue.Region.CodeName);
					if(!result.Contains(name))
						result.Add(name);
				}
			}

			return result;
		}
	}
}
