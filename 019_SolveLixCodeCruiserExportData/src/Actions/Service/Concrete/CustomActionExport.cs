/*
 * Describes custom actions for export, with client and server variants sharing one generic base
 * over the action data. The base picks the CLR result type and builds comma-separated parameter
 * name lists filtered by usage flags. It also gathers the services the generated code needs,
 * starting from the custom service and adding whatever GetCustomUsedServices yields. The server
 * variant adds the run-server-action service on top of the base's message box service.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.Common;
using System;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
	public sealed class CustomClientActionExport
		: CustomActionExport<SolveLix.CodeCruiser.Data.Actions.CustomClientAction>
	{
		public CustomClientActionExport(
			SolveLix.CodeCruiser.Data.Actions.CustomClientAction data,
			String name,
			UsedService customService,
			UsedService messageBoxService,
			String customActionName,
			InputDeclarations inputs,
			List<String> dependsOnBlocks)
			: base(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks)
		{
		}
		public override ActionType ActionType => ActionType.CustomClient;
	}

	public sealed class CustomServerActionExport
		: CustomActionExport<SolveLix.CodeCruiser.Data.Actions.CustomServerAction>
	{
		private readonly UsedService _runServerActionService;

		public CustomServerActionExport(
			SolveLix.CodeCruiser.Data.Actions.CustomServerAction data,
			String name,
			UsedService customService,
			UsedService runServerActionService,
			UsedService messageBoxService,
			String customActionName,
			InputDeclarations inputs,
			List<String> dependsOnBlocks)
			: base(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks)
		{
			_runServerActionService = runServerActionService;
		}
		public override ActionType ActionType => ActionType.CustomServer;
		/// <summary>
		/// Exposes the action data object itself as the resource key.
		/// </summary>
		public Object ResourceKey => Data;

		/// <summary>
		/// Keeps the base's message box service when a confirmation message exists and adds the
		/// run-server-action service. Union drops duplicates.
		/// </summary>
		protected override IEnumerable<UsedService> GetCustomUsedServices()
			=> base.GetCustomUsedServices()
				.Union(_runServerActionService.Yield());
	}

	public abstract class CustomActionExport<T>
		: ActionExport, ICustomActionExport
		where T : ICustomAction
	{
		private readonly UsedService _messageBoxService;

		/// <summary>
		/// The result data flag passed to the base comes from the implementation's
		/// HasResultDataType, so data and its Implementation must be non-null here.
		/// </summary>
		protected CustomActionExport(
			T data,
			String name,
			UsedService customService,
			UsedService messageBoxService,
			String customActionName,
			InputDeclarations inputs,
			List<String> dependsOnBlocks)
			: base(name, inputs, data.Implementation.HasResultDataType)
		{
			this.Data = data;
			this.CustomActionName = customActionName;
			this._messageBoxService = messageBoxService;
			this.CustomService = customService;
			this.DependsOnBlocks = dependsOnBlocks ?? new List<String>();
		}

		public UsedService CustomService { get; private set; }

		public IActionImplementation Implementation => Data.Implementation;

		public T Data { get; private set; }
		public String CustomActionName { get; private set; }

		public List<String> DependsOnBlocks { get; private set; }

		public IReadOnlyCollection<InputDeclaration> Parameters
			=> this.Inputs.Get(LinkType.ActionParameter);

		/// <summary>
		/// Sealed, so subclasses add services only through GetCustomUsedServices. A null result
		/// from that override is tolerated and leaves only the custom service.
		/// </summary>
		protected sealed override IEnumerable<UsedService> GetExtraUsedServices()
		{
			var baseServices = this.CustomService.Yield();
			var customServices = this.GetCustomUsedServices();
			
			if (customServices != null)
				baseServices = baseServices.Union(customServices);
			
			return baseServices;
		}
		
		protected virtual IEnumerable<UsedService> GetCustomUsedServices()
		{
			// The message box service is needed only when the implementation has a confirmation
			// message.
			if (this.Data.Implementation.HasConfirmMessage())
				yield return this._messageBoxService;
		}
		
		public sealed override String GetClrReturnTypeName(IExportDataTypeManager typesManager)
		{
			// Without a result data class the type is the non-generic DomainActionResult.
			// Otherwise the result data type's code name is wrapped, as in
			// DomainActionResult<Summary>.
			if (HasResultDataClass == false)
				return "DomainActionResult";
			return $"DomainActionResult<{typesManager.GetTypeCodeName(Data.Implementation.ResultDataType)}>";
		}

		/// <summary>
		/// None selects all inputs, and any other usage keeps the inputs that share at least one
		/// flag bit with it. Both are sorted by ParameterOrder, so inputs a (order 2) and b (order
		/// 1) give "b, a" in GetParameters.
		/// </summary>
		private IEnumerable<InputDeclaration> GetParameterCollection(ActionParameterUsingType usage)
		{
			return (usage == ActionParameterUsingType.None ? this.Inputs : Inputs.Where(i => (i.Usage & usage) != 0)).OrderBy(d => d.ParameterOrder);
		}
		
		public String GetParameters(ActionParameterUsingType usage)
		{
			return String.Join(", ", GetParameterCollection(usage).Select(i => i.Name));
		}

		/// <summary>
		/// True when the implementation's confirmation message text is non-empty.
		/// </summary>
		public Boolean HasConfirmation
		{
			get { return !string.IsNullOrEmpty(this.Data.Implementation.ConfirmMessage); }
		}
	}
}
