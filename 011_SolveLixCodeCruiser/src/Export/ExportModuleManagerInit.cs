/*
 * Finds export module assemblies in the modules folder through MEF composition and lets each
 * module configure itself. Modules that accept are registered as singletons, and all of them are
 * initialized later from the built provider. ConfigureModules must run before InitializeModules,
 * because composition is what fills _modules.
 */
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;

namespace SolveLix.CodeCruiser.Export;

internal sealed class ExportModuleManagerInit
{
    [ImportMany]
    private IExportModule[] _modules;

    public ExportModuleManagerInit(
        IServiceCollection services,
        IEnvironmentService environmentService)
    {
        Services = services;
        EnvironmentService = environmentService;
    }

    private IServiceCollection Services { get; }

    private IEnvironmentService EnvironmentService { get; }

    public void ConfigureModules(bool isConsoleRun, IConfiguration modulesConfiguration)
    {
        var aggregateCatalog = new DirectoryCatalog(EnvironmentService.ModulesPath, "SolveLix.CodeCruiser.*ExportModule*.dll");
        AttributedModelServices.ComposeParts(new CompositionContainer(aggregateCatalog), this);

        foreach (var module in _modules)
        {
            // Each module gets the configuration section and a settings path named after its own
            // key.
            var moduleSection = modulesConfiguration.GetSection(module.Key);
            var moduleSettingsPath = PathHelper.CreateDirectory(Path.Combine(EnvironmentService.ModuleSettingsPath, module.Key));
            // Only a true result registers the module. InitializeModules still calls Initialize on
            // every composed module, registered or not.
            if (module.Configure(moduleSettingsPath, Services, isConsoleRun, moduleSection))
            {
                Services.AddSingleton(module);
            }
        }
    }

    public void InitializeModules(IServiceProvider resolver)
    {
        foreach (var module in _modules)
        {
            module.Initialize(resolver);
        }
    }
}
