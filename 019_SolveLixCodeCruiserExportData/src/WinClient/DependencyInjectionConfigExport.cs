/*
 * Wraps the model collections that a client dependency-injection configuration is generated from,
 * with one sealed class per part: global contexts, client services, server services, collection
 * managers, screens and wizards. Each constructor stores its collection as given and passes a
 * fixed name of the form "DependencyInjectionConfig.<Part>" to the NamedTextTransformExportData
 * base. The classes share no state and need no call order, and all six carry the same export
 * format attribute.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Screens;

namespace SolveLix.CodeCruiser.Export.Data.WinClient
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionClientGlobalContextsExport : NamedTextTransformExportData
    {
        /// <summary>
        /// The collection is kept by reference, not copied, so later changes to it are seen through
        /// Contexts; only the constructor can set the property.
        /// </summary>
        public DependencyInjectionClientGlobalContextsExport(IReadOnlyCollection<ClientGlobalContextExport> contexts):base("DependencyInjectionConfig.ClientGlobalContexts")
        {
            Contexts = contexts;          
        }

        public IReadOnlyCollection<ClientGlobalContextExport> Contexts { get; private set; }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionClientServicesExport : NamedTextTransformExportData
    {
        /// <summary>
        /// Unlike the contexts export, Services has a public setter, so the stored collection can
        /// be replaced after construction.
        /// </summary>
        public DependencyInjectionClientServicesExport(IReadOnlyCollection<ClientActionImplementationService> services):base("DependencyInjectionConfig.ClientServices")
        {
            Services = services;
        }

        public IReadOnlyCollection<ClientActionImplementationService> Services {get;set;}
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionClientSideServerServicesExport : NamedTextTransformExportData
    {
        public DependencyInjectionClientSideServerServicesExport(IReadOnlyCollection<ServerActionImplementationService> services):base("DependencyInjectionConfig.ServerServices")
        {
            Services = services;
        }

        public IReadOnlyCollection<ServerActionImplementationService> Services { get; set; }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionCollectionManagersExport : NamedTextTransformExportData
    {
        /// <summary>
        /// Entities is get-only, so the constructor is the sole place it is set; the same
        /// IEntityExport type also feeds DomainODataClientExport.
        /// </summary>
        public DependencyInjectionCollectionManagersExport(IReadOnlyCollection<IEntityExport> entities) : base("DependencyInjectionConfig.CollectionManagers")
        {
            Entities = entities; 
        }

        public IReadOnlyCollection<IEntityExport> Entities { get; }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionScreensExport : NamedTextTransformExportData
    {
        /// <summary>
        /// Screens and wizards are held as data-model types rather than export wrappers; the name
        /// passed to the base differs only in its last segment.
        /// </summary>
        public DependencyInjectionScreensExport(IReadOnlyCollection<SolveLix.CodeCruiser.Data.Screens.Screen> screens):base("DependencyInjectionConfig.Screens")
        {
            Screens = screens;               
        }

        public IReadOnlyCollection<SolveLix.CodeCruiser.Data.Screens.Screen> Screens { get; private set; }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class DependencyInjectionWizardsExport : NamedTextTransformExportData
    {
        public DependencyInjectionWizardsExport(IReadOnlyCollection<SolveLix.CodeCruiser.Data.Wizards.Wizard> wizards) : base("DependencyInjectionConfig.Wizards")
        {
            Wizards = wizards;
        }

        public IReadOnlyCollection<SolveLix.CodeCruiser.Data.Wizards.Wizard> Wizards { get; private set; }
    }
}
