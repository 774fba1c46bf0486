/*
 * Builds, once per module, the set of objects an export works from. The constructor filters
 * screens, wizards, data objects, queries, external-source objects, action services, global
 * contexts and formats, and stores them in fixed arrays. Each kind is kept in a full array and a
 * public-only array, and getters pick one by `includePrivate`. Entities and action implementations
 * get their ids from one shared keys context. At the end of construction, the security container,
 * a global-contexts callback and a sys-objects context are written into the configuration's
 * context, which must therefore be an `InitializationExportContext`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.CUD;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Domain;
using SolveLix.CodeCruiser.Export.Data.Formatting;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Metadata;
using SolveLix.CodeCruiser.Export.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Security;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.Common;
using SolveLix.Common.Logging;
using Microsoft.Extensions.Logging;
using ILogger = SolveLix.Common.Logging.ILogger;

namespace SolveLix.CodeCruiser.Export.Services.Export
{
	internal sealed class ExportContext : IExportContext
	{
		private readonly string _exportPath;
		private readonly ValueFormattingExport[] _exportFormats;
		private readonly DataEntityExport[] _exportDataEntitiesOnlyPublic;
		private readonly DataEntityExport[] _exportDataEntities;
		private readonly DataQueryExport[] _exportDataQueries;
		private readonly DataQueryExport[] _exportDataQueriesOnlyPublic;
		private readonly ExternalSourceDataObjectExport[] _exportExternalSourceDataEntities;
		private readonly ExternalSourceDataObjectExport[] _exportExternalSourceDataEntitiesOnlyPublic;
		private readonly IReadOnlyCollection<ServerGlobalContextExport> _exportServerContexts;
		private readonly IReadOnlyCollection<ServerGlobalContextExport> _exportServerContextsOnlyPublic;
		/// <summary>
		/// Stays null until `FormatsService` is first read.
		/// </summary>
		private ValueFormattingServiceExport _formatsService;

		public ExportContext(Module module, string exportPath, ISolutionExport solution, ExportConfiguration configuration, ILogger logger, ITrace trace)
		{
			_exportPath = exportPath;
			Solution = solution;
			Configuration = configuration;
			Logger = logger;
			Trace = trace;

			Module = module;
			DomainVersion = Module.DomainVersion;
			WinClientInputsConverter = new WinClientInputConverter(Module.GetTypesManager());
			WebAngularClientInputsConverter = new WebAngularInputConverter(Module.GetTypesManager());

			// A group is kept only if it has at least one screen not excluded from export, and the
			// exported group holds only those screens, so `ExportScreens` never contains excluded
			// screens.
			ExportScreenGroups = module.ScreenGroups.Where(g => g.Screens.Any(s => !s.ExcludeFromExport)).Select(g => new ScreenGroupExport(g, g.Screens.Where(s => !s.ExcludeFromExport).ToArray())).ToArray();
			ExportScreens = ExportScreenGroups.SelectMany(g => g.Screens).ToArray();
			// Wizards whose model is an entity are dropped when that entity is private; wizards
			// with any other model are dropped only when excluded from export.
			ExportWizards = Module.Wizards.Where(w => !w.ExcludeFromExport && (!(w.Model is IEntity) || !((IEntity)w.Model).IsPrivate())).ToArray();

			// One keys context is shared by every entity, CUD action and client or server action
			// implementation below. The ids they get depend on the order in which these objects
			// are built and enumerated.
			SysObjectKeysContext objectKeys = new SysObjectKeysContext(1);
			// Sorting by Guid fixes the construction order across runs. System-hidden objects and
			// objects with reserved technical names are left out of both the full and the public
			// views.
			_exportDataEntities = module.DataObjects.OrderBy(o => o.Guid).Where(o => !o.IsSystemHidden).Where(o => !McpSafetyRules.IsReservedTechnicalEntityName(o.Name)).Select(o => new DataEntityExport(o, objectKeys, GetCUDActions)).ToArray();
			// The public array is filtered from the full array, so both views share the same
			// export instances.
			_exportDataEntitiesOnlyPublic = _exportDataEntities.Where(o => !o.IsPrivate()).ToArray();
			_exportDataQueries = module.DataQueries.OrderBy(o => o.Guid).Select(o => new DataQueryExport(o, objectKeys, GetCUDActions)).ToArray();
			_exportDataQueriesOnlyPublic = _exportDataQueries.Where(o => !o.IsPrivate()).ToArray();
			_exportExternalSourceDataEntities = module.ExternalSourceDataObjects.OrderBy(o => o.Guid).Select(o => new ExternalSourceDataObjectExport(o, objectKeys, GetCUDActions)).ToArray();
			_exportExternalSourceDataEntitiesOnlyPublic = _exportExternalSourceDataEntities.Where(o => !o.IsPrivate()).ToArray();

			// Services without implementations are skipped. Implementations are sorted by name
			// before `GetNextId` is called, so renaming one can shift the ids of the others.
			ClientActionServices = module.ClientActionServices.Where(s => s.Implementations.Count > 0).OrderBy(s => s.Name).Select(s => new ClientActionImplementationServiceExport(s, s.Implementations.OrderBy(i => i.Name).Select(i => new ClientActionImplementationExport(i, objectKeys.GetNextId(), s)).ToArray())).ToArray();
			ServerActionServices = module.ServerActionServices.Where(s => s.Implementations.Count > 0).OrderBy(s => s.Name).Select(s => new ServerActionImplementationServiceExport(s, s.Implementations.OrderBy(a => a.Name).Select(i => new ServerActionImplementationExport(s, i, objectKeys.GetNextId())).ToArray(), true)).ToArray();
			// Security is built from the public objects in their permissions form. Entities and
			// action services must already exist at this point.
			Security = PermissionsHelper.CreateContainer(GetSysObjects(false, true, false), Module.GlobalPermissions);

			// Only the solution's default culture is listed.
			SupportedCultures = [Configuration.Context.Solution.Settings.DefaultCulture];

			// Contexts without properties are not exported.
			ClientContexts = module.ClientContexts.Where(c => c.Properties.Count > 0).Select(c => new ClientGlobalContextExport(c)).ToArray();
			_exportServerContexts = module.ServerContexts.Where(c => c.Properties.Count > 0).Select(c => new ServerGlobalContextExport(c)).ToArray();
			_exportServerContextsOnlyPublic = _exportServerContexts.Where(o => !o.Data.IsPrivate).ToArray();
			// The index comes from the name order. For example, formats named "B" and "A" get
			// indexes 1 and 0.
			_exportFormats = module.Formats.OrderBy(f => f.Name).Select((f, i) => new ValueFormattingExport(i, f)).ToArray();

			((InitializationExportContext)Configuration.Context).Security = Security;
			((InitializationExportContext)Configuration.Context).GetGlobalContexts = GetGlobalContexts;
			// Assigned last because `GetSysObjectsContext` reads every entity array built above.
			Configuration.Context.SysObjectsContext = GetSysObjectsContext();
		}

		/// <summary>
		/// Lazy iterator, so ids are drawn from `objectKeys` only when the sequence is enumerated.
		/// A private entity yields nothing. Otherwise each of create, update and delete is yielded
		/// only when that permission is not private, so the result has between zero and three
		/// actions.
		/// </summary>
		private IEnumerable<ICUDActionExport> GetCUDActions(IEntity export, IKeysContext objectKeys)
		{
			if (export.IsPrivate())
			{
				yield break;
			}

			if (CanAddCUDAction(export, SecurityPermission.Create))
			{
				// The display name joins a common resource text with the quoted entity display
				// name, such as `<resource> 'Customer'`.
				yield return new CUDActionExport(export.CodeName, new CUDAction(SysObjectType.CreateAction, export.GuidCreateAction, "Create", string.Format("{0} '{1}'", Module.CommonResources.WizardCreateNewActionName, export.DisplayName), export.IsSystem), objectKeys.GetNextId());
			}
			if (CanAddCUDAction(export, SecurityPermission.Update))
			{
				yield return new CUDActionExport(export.CodeName, new CUDAction(SysObjectType.UpdateAction, export.GuidUpdateAction, "Update", string.Format("{0} '{1}'", Module.CommonResources.WizardEditActionName, export.DisplayName), export.IsSystem), objectKeys.GetNextId());
			}
			if (CanAddCUDAction(export, SecurityPermission.Delete))
			{
				yield return new CUDActionExport(export.CodeName, new CUDAction(SysObjectType.DeleteAction, export.GuidDeleteAction, "Delete", string.Format("{0} '{1}'", Module.CommonResources.DeleteActionName, export.DisplayName), export.IsSystem), objectKeys.GetNextId());
			}
		}

		/// <summary>
		/// True when the given permission is not private on the secured object.
		/// </summary>
		private static bool CanAddCUDAction(ISecured security, SecurityPermission permission)
		{
			return security.IsPrivate(permission) == false;
		}

		/// <summary>
		/// The server side gets all server contexts, private ones included, plus the client
		/// contexts. The client side gets only the public server contexts.
		/// </summary>
		private IReadOnlyCollection<IGlobalContext> GetGlobalContexts(bool serverSide)
		{
			IEnumerable<IGlobalContextExport> contextExports = GetServerContexts(serverSide);

			if (serverSide)
			{
				contextExports = contextExports.Union(ClientContexts);
			}

			return contextExports.Select(c => c.Data).ToArray();
		}

		public ITrace Trace { get; }

		public Version DomainVersion { get; }

		public IReadOnlyList<ScreenGroupExport> ExportScreenGroups { get; set; }

		public IReadOnlyList<Screen> ExportScreens { get; }

		public MainToolbar MainToolbar => Module.MainToolbar;

		public IReadOnlyCollection<string> SupportedCultures { get; }

		public IReadOnlyList<Wizard> ExportWizards { get; }

		public IInputConverter WinClientInputsConverter { get; }

		public IInputConverter WebAngularClientInputsConverter { get; }

		public PermissionsContainer Security { get; }

		public Module Module { get; }

		public CommonResources CommonResources => Module.CommonResources;

		public IEnumerable<ServerActionImplementationServiceExport> ServerActionServicesPublic => ServerActionServices.Where(s => !s.IsPrivate);

		public ISolutionExport Solution { get; }

		public ExportConfiguration Configuration { get; }

		public ILogger Logger { get; }

		public ClientActionImplementationServiceExport[] ClientActionServices { get; }

		IReadOnlyCollection<ClientActionImplementationServiceExport> IExportContext.ClientActionServices => ClientActionServices;

		public IReadOnlyCollection<ValueFormattingExport> Formats => _exportFormats;

		public ServerActionImplementationServiceExport[] ServerActionServices { get; }

		IReadOnlyCollection<ServerActionImplementationServiceExport> IExportContext.ServerActionServices => ServerActionServices;

		public IReadOnlyCollection<ClientGlobalContextExport> ClientContexts { get; }

		/// <summary>
		/// Created on first access from the module and the name-sorted formats, then reused.
		/// </summary>
		public ValueFormattingServiceExport FormatsService => _formatsService ??= new ValueFormattingServiceExport(Module, Formats);

		/// <summary>
		/// With `includePrivate` false this returns the precomputed public array, with no filtering
		/// per call. The same pattern holds for the other getters below.
		/// </summary>
		public IEnumerable<DataQueryExport> GetDataQueries(bool includePrivate)
		{
			if (includePrivate == false)
			{
				return _exportDataQueriesOnlyPublic;
			}

			return _exportDataQueries;
		}
		public IEnumerable<ExternalSourceDataObjectExport> GetExternalSourceDataObjects(bool includePrivate)
		{
			if (includePrivate == false)
			{
				return _exportExternalSourceDataEntitiesOnlyPublic;
			}

			return _exportExternalSourceDataEntities;
		}

		public IEnumerable<IEntityExport> GetEntities(bool includePrivate)
		{
			// `Union` removes duplicates by equality. The result lists data objects first, then
			// queries, then external-source objects.
			return GetDataObjects(includePrivate).Cast<IEntityExport>().Union(GetDataQueries(includePrivate)).Union(GetExternalSourceDataObjects(includePrivate));
		}

		public IEnumerable<DataEntityExport> GetDataObjects(bool includePrivate)
		{
			if (includePrivate == false)
			{
				return _exportDataEntitiesOnlyPublic;
			}

			return _exportDataEntities;
		}

		public MetadataKey[] GetMetadataKeys(bool includePrivate)
		{
			// Keys are derived from the same objects returned by `GetMetadataObjects` for the same
			// flag.
			return MetadataKey.GetMetadataKeys(null, GetMetadataObjects(includePrivate), !includePrivate);
		}

		public ISysObjectExport[] GetMetadataObjects(bool includePrivate)
		{
			return GetEntities(includePrivate).Cast<ISysObjectExport>().ToArray();
		}

		public IReadOnlyCollection<ServerGlobalContextExport> GetServerContexts(bool includePrivate)
		{
			if (includePrivate == false)
			{
				return _exportServerContextsOnlyPublic;
			}

			return _exportServerContexts;
		}

		/// <summary>
		/// The `Default` link takes its bytes from the caller's callback. Any other link is read
		/// fully from the binary resource manager's stream, which is disposed afterwards.
		/// </summary>
		public byte[] GetResource(ResFileLink link, Func<byte[]> defaultBytes)
		{
			byte[] result;

			if (link == ResFileLink.Default)
			{
				result = defaultBytes();
			}
			else
			{
				using (Stream s = Configuration.Context.BinaryResourceManager.GetResource(link))
				{
					result = s.ToArray();
				}
			}

			return result;
		}

		public IEnumerable<ResFileLink> GetImagePackResources()
		{
			// Only images whose file has a non-default image pack link are returned.
			return Configuration.Context.BinaryResourceManager.Images.Where(l => !l.File.GetImagePackLink().IsDefault);
		}

		public IEnumerable<ISysObjectExport> GetSysObjects(bool includePrivate, bool recursive = false)
		{
			return GetSysObjects(includePrivate, false, recursive);
		}

		private IEnumerable<ISysObjectExport> GetSysObjects(bool includePrivate, bool forPermissions, bool recursive)
		{
			//The collection order matters. It should have the same order than in Client module
			IEnumerable<ISysObjectExport> result = GetDataObjects(includePrivate).Cast<ISysObjectExport>()
				.Union(GetExternalSourceDataObjects(includePrivate))
				.Union(GetDataQueries(includePrivate))
				.Union(ClientActionServices.SelectMany(s => s.Implementations));

			// For regular listings, every server action implementation is added. CUD actions come
			// only from the public entities, whatever `includePrivate` is, because private
			// entities yield no CUD actions.
			if (!forPermissions)
			{
				result = result.Union(ServerActionServices.SelectMany(s => s.Implementations));
				result = result.Union(GetDataObjects(false).Cast<IEntityExport>().Union(GetExternalSourceDataObjects(false)).Union(GetDataQueries(false)).SelectMany(o => o.CUDActions));
			}
			else
			{
				// For permissions, server implementations are kept unless their Execute permission
				// is marked `NotApplicable`. A missing permission gives null, which is not
				// `NotApplicable`, so that implementation is kept.
				result = result.Union(ServerActionServices
					.SelectMany(s => s.Implementations)
					.Where(i => i.Security.GetPermission(SecurityPermission.Execute, false)?.FunctionalType != PermissionFunctionalType.NotApplicable));
			}

			// The result is materialized first so the base sequence is enumerated once. Only the
			// direct children of those objects are added, not grandchildren.
			if (recursive)
			{
				List<ISysObjectExport> total = result.ToList();
				result = total.Union(total.SelectMany(o => o.Children));
			}

			return result;
		}

		/// <summary>
		/// The context holds every entity kind, private ones included, in the same order as
		/// `GetEntities`.
		/// </summary>
		private SysObjectsContext GetSysObjectsContext()
		{
			return new SysObjectsContext(GetDataObjects(true).Cast<IEntityExport>().Union(GetExternalSourceDataObjects(true)).Union(GetDataQueries(true)));
		}
	}
}
