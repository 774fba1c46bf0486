/*
 * Read-only view of one module's export: the module, solution, configuration, security, resources,
 * logging and domain version, plus the exported entities, data objects, queries, action services,
 * wizards, screens, contexts and metadata. It keeps two input converters, one for the Windows
 * client and one for the web Angular client. Most collection getters take includePrivate, so
 * callers decide whether private items are included. A separate factory interface creates the
 * initialization context from a Solution.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Domain;
using SolveLix.CodeCruiser.Export.Data.Formatting;
using SolveLix.CodeCruiser.Export.Data.Metadata;
using SolveLix.CodeCruiser.Export.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Security;
using Microsoft.Extensions.Logging;
using SolveLix.Common.Logging;
using ILogger = SolveLix.Common.Logging.ILogger;
using SolveLix.CodeCruiser.Services.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data;

public interface IExportContext
{
    Module Module { get; }
    IInputConverter WinClientInputsConverter { get; }
    IInputConverter WebAngularClientInputsConverter { get; }
    PermissionsContainer Security { get; }

    ISolutionExport Solution { get; }

    CommonResources CommonResources { get; }

    ExportConfiguration Configuration { get; }

    /// <summary>
    /// Here and in the other getters, includePrivate chooses whether private items are returned as
    /// well as public ones.
    /// </summary>
    IEnumerable<IEntityExport> GetEntities(bool includePrivate);

    IEnumerable<DataEntityExport> GetDataObjects(bool includePrivate);

    IEnumerable<ExternalSourceDataObjectExport> GetExternalSourceDataObjects(bool includePrivate);

    IEnumerable<DataQueryExport> GetDataQueries(bool includePrivate);

    IReadOnlyCollection<ClientActionImplementationServiceExport> ClientActionServices { get; }
    /// <summary>
    /// Returns the full set of server action services.
    /// </summary>
    IReadOnlyCollection<ServerActionImplementationServiceExport> ServerActionServices { get; }
    /// <summary>
    /// A separate sequence that, going by its name, holds only the public server services. Nothing
    /// here filters it.
    /// </summary>
    IEnumerable<ServerActionImplementationServiceExport> ServerActionServicesPublic { get; }
    IReadOnlyList<Wizard> ExportWizards { get; }

    IReadOnlyList<ScreenGroupExport> ExportScreenGroups { get; }

    IReadOnlyList<Screen> ExportScreens { get; }

    MainToolbar MainToolbar { get; }

    IReadOnlyCollection<string> SupportedCultures { get; }

    ILogger Logger { get; }
    ITrace Trace { get; }

    Version DomainVersion { get; }

    /// <summary>
    /// Client contexts take no includePrivate flag, while server contexts do.
    /// </summary>
    IReadOnlyCollection<ClientGlobalContextExport> ClientContexts { get; }

    ValueFormattingServiceExport FormatsService { get; }

    IReadOnlyCollection<ServerGlobalContextExport> GetServerContexts(bool includePrivate);

    /// <summary>
    /// The caller supplies defaultBytesFunc as the fallback source of bytes for the linked
    /// resource.
    /// </summary>
    byte[] GetResource(ResFileLink link, Func<byte[]> defaultBytesFunc);

    /// <summary>
    /// With the default recursive = false, the call asks for the top-level objects only.
    /// </summary>
    IEnumerable<ISysObjectExport> GetSysObjects(bool includePrivate, bool recursive = false);

    IEnumerable<ResFileLink> GetImagePackResources();

    /// <summary>
    /// Keys and objects are returned as arrays.
    /// </summary>
    MetadataKey[] GetMetadataKeys(bool includePrivate);

    ISysObjectExport[] GetMetadataObjects(bool includePrivate);
}

/// <summary>
/// Creates an InitializationExportContext for a given Solution.
/// </summary>
public interface IInitializationExportContextFactory
{
    InitializationExportContext Create(Solution solution);
}
