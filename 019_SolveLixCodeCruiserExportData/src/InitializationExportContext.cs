/*
 * Holds the state for exporting one solution: the module, templates, expression processor, binary
 * resources, and security and global-context sources that are set after construction. Each project
 * kind maps to one of three families: Web API, Windows client or Web Angular. Every per-project
 * query (common usings, type manager, global contexts, security) dispatches on that family. Common
 * usings are built lazily, once per family, and cached in fields, so type managers and
 * global-context containers of the same family share one instance. The GetGlobalContexts delegate
 * must be assigned before a global-contexts container is requested, because invoking it while it
 * is null fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Security;
using SolveLix.CodeCruiser.Export.Data.Security.Container;
using SolveLix.CodeCruiser.Export.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Types.Usings;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contexts.Container;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public class InitializationExportContext : IInitializationExportContext, ITemplateExportContext
    {
        /// <summary>
        /// One cached usings instance per project family, created on first request by
        /// GetCommonUsings and reused by every later per-project query.
        /// </summary>
        private ICommonUsings _webApiCommonUsings;
        private ICommonUsings _winClientCommonUsings;
        private ICommonUsings _webAngularCommonUsings;
        
        /// <summary>
        /// ApplicationName and SupportReporting are captured once here, so later changes to the
        /// module do not reach them, whereas ModuleName reads Module on every access. Module is
        /// read through a member marked obsolete, with the warning suppressed.
        /// </summary>
        public InitializationExportContext(SolveLix.CodeCruiser.Data.Solution solution, ITemplateService templateService, IFieldExpressionProcessor expressionProcessor)
        {
            BinaryResourceManager = solution.ResourceManager;
            Solution = solution;
            Templates = templateService;
#pragma warning disable CS0618
            Module = solution.Module;
#pragma warning restore CS0618
            ExpressionProcessor = expressionProcessor;
            ApplicationName = Module.Name;
            // True when at least one data object supports reporting; false for a module with no
            // data objects.
            SupportReporting = Module.DataObjects.Any(o => o.SupportReporting);

        }

        public bool IsDebugMode { get; set; }

        public IModule Module { get; }

        public string ModuleName => Module.Name;

        public string NamespacePrefix => Module.NamespacePrefix;

        public string ApplicationName { get; }

        public bool SupportReporting { get; }

        /// <summary>
        /// Settable after construction; the same value is wrapped by every per-project permissions
        /// container.
        /// </summary>
        public PermissionsContainer Security { get; set; }

        /// <summary>
        /// Fetched from the module on every access, not cached.
        /// </summary>
        public IGlobalExpressionLinksManager LinksManager => Module.GetLinksManager();

        public ISolution Solution { get; set; }

        /// <summary>
        /// The flag says what the global-contexts method passes: true for Web API projects, false
        /// for Windows client and Web Angular ones.
        /// </summary>
        public Func<bool, IReadOnlyCollection<IGlobalContext>> GetGlobalContexts { get; set; }
        
        public ISysObjectsContext SysObjectsContext { get; set; }

        public ITemplateService Templates { get; }

        public IFieldExpressionProcessor ExpressionProcessor { get; }

        public IResourceManager BinaryResourceManager { get; }

        /// <summary>
        /// WebAngular is the only project of the web client.
        /// </summary>
        public IEnumerable<StandardProjects> GetFolderProjects()
        {
            yield return StandardProjects.WebAngular;
        }

        /// <summary>
        /// Returns the family's cached usings and creates it on the first call. Module is cast to
        /// the concrete Module class, so any other IModule implementation throws
        /// InvalidCastException here.
        /// </summary>
        public ICommonUsings GetCommonUsings(StandardProjects project)
        {
            switch (project)
            {
                case StandardProjects.Contracts:
                case StandardProjects.WebApi:
                case StandardProjects.WebApiContracts:
                case StandardProjects.WebApiControllers:
                case StandardProjects.WebApiDataAccess:
                case StandardProjects.WebApiServer:
                case StandardProjects.WebApiTests:
                    // For example, calling with WebApi and then with WebApiTests returns the same
                    // object, because ??= assigns only while the field is null.
                    return _webApiCommonUsings ??= new ModuleFilteredCommonUsings((SolveLix.CodeCruiser.Data.Module)Module, new WebApiCommonUsings());
                case StandardProjects.Common:
                case StandardProjects.Client:
                case StandardProjects.Console:
                case StandardProjects.ClientContracts:
                case StandardProjects.ClientServicesContracts:
                case StandardProjects.ClientServerServices:
                    return _winClientCommonUsings ??= new ModuleFilteredCommonUsings((SolveLix.CodeCruiser.Data.Module)Module, new WinClientCommonUsings());
                case StandardProjects.WebAngular:
                    return _webAngularCommonUsings ??= new ModuleFilteredCommonUsings((SolveLix.CodeCruiser.Data.Module)Module, new JavaScriptCommonUsings());
                default:
                    // Any unlisted value throws. A new project kind must be added to all four
                    // switches in this class.
                    throw new ArgumentOutOfRangeException(nameof(project), project, null);
            }
        }

        /// <summary>
        /// GetCommonUsings runs first, so an unknown project throws there before this switch is
        /// reached. Each call creates a new manager around the module's types manager.
        /// </summary>
        public IExportDataTypeManager GetTypeManager(StandardProjects project)
        {
            var commonUsings = GetCommonUsings(project);
            
            switch (project)
            {
                case StandardProjects.Contracts:
                case StandardProjects.WebApi:
                case StandardProjects.WebApiContracts:
                case StandardProjects.WebApiControllers:
                case StandardProjects.WebApiDataAccess:
                case StandardProjects.WebApiServer:
                case StandardProjects.WebApiTests:
                    return new WebApiExportDataTypeManager(Module.GetTypesManager(), commonUsings);
                case StandardProjects.Common:
                case StandardProjects.Client:
                case StandardProjects.Console:
                case StandardProjects.ClientContracts:
                case StandardProjects.ClientServicesContracts:
                case StandardProjects.ClientServerServices:
                    return new WinClientExportDataTypeManager(Module.GetTypesManager(), commonUsings);
                case StandardProjects.WebAngular:
                    // The JavaScript manager takes no usings, although the usings above are still
                    // built and cached for this family.
                    return new JavaScriptExportDataTypeManager(Module.GetTypesManager());
                default:
                    throw new ArgumentOutOfRangeException(nameof(project), project, null);
            }
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through ITemplateExportContext. It
        /// invokes the delegate property on every call and passes true only for Web API projects.
        /// </summary>
        IExportGlobalContextsContainer ITemplateExportContext.GetGlobalContexts(StandardProjects project)
        {
            var commonUsings = GetCommonUsings(project);

            switch (project)
            {
                case StandardProjects.Contracts:
                case StandardProjects.WebApi:
                case StandardProjects.WebApiContracts:
                case StandardProjects.WebApiControllers:
                case StandardProjects.WebApiDataAccess:
                case StandardProjects.WebApiServer:
                case StandardProjects.WebApiTests:
                    return new WebApiExportGlobalContextsContainer(commonUsings, GetGlobalContexts(true));
                case StandardProjects.Common:
                case StandardProjects.Client:
                case StandardProjects.Console:
                case StandardProjects.ClientContracts:
                case StandardProjects.ClientServicesContracts:
                case StandardProjects.ClientServerServices:
                    return new WinClientExportGlobalContextsContainer(commonUsings, GetGlobalContexts(false));
                case StandardProjects.WebAngular:
                    return new WebAngularExportGlobalContextsContainer(commonUsings, GetGlobalContexts(false));
                default:
                    throw new ArgumentOutOfRangeException(nameof(project), project, null);
            }
        }

        /// <summary>
        /// Wraps the shared Security value in a family-specific container. Unlike the other
        /// per-project methods, it does not build common usings.
        /// </summary>
        IExportPermissionsContainer ITemplateExportContext.GetSecurity(StandardProjects project)
        {
            switch (project)
            {
                case StandardProjects.Contracts:
                case StandardProjects.WebApi:
                case StandardProjects.WebApiContracts:
                case StandardProjects.WebApiControllers:
                case StandardProjects.WebApiDataAccess:
                case StandardProjects.WebApiServer:
                case StandardProjects.WebApiTests:
                    return new WebApiPermissionsContainer(Security);
                case StandardProjects.Common:
                case StandardProjects.Client:
                case StandardProjects.Console:
                case StandardProjects.ClientContracts:
                case StandardProjects.ClientServicesContracts:
                case StandardProjects.ClientServerServices:
                    return new WinClientPermissionsContainer(Security);
                case StandardProjects.WebAngular:
                    return new WebAngularPermissionsContainer(Security);
                default:
                    throw new ArgumentOutOfRangeException(nameof(project), project, null);
            }
        }
    }


}
