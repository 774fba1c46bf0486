/*
 * Supplies the WinClient variant of the service-work action export context. The base class gets
 * the WinClient name handler and inputs converter, and lookups return fixed descriptors that each
 * carry a namespace, an interface name and a camel-case name. Custom client, server and report
 * action exports are built from the non-Angular concrete types. Both custom service namespace
 * getters return the same composite format string with a single {0} placeholder. Wizard and domain
 * lookups all resolve to the one entity management descriptor.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service
{
    public sealed class WinClientServiceWorkActionExportContext : ServiceWorkActionExportContext
    {
        /// <summary>
        /// These four descriptors are static and read-only, so all instances share them; the entity
        /// management descriptor backs three separate getters below.
        /// </summary>
        private static readonly UsedService EntityManagementService = new UsedService("BusinessFramework.Client.Contracts.Services", "IEntityManagementService", "entityManagementService", false);
        private static readonly UsedService ReportManagementService = new UsedService("BusinessFramework.Client.Contracts.Reporting", "IReportViewer", "reportViewer", false);
        private static readonly UsedService RunServerActionService = new UsedService("BusinessFramework.Client.Contracts.Services", "IServerActionRunService", "serverActionRunService", false);
        private static readonly UsedService MessageBoxService = new UsedService("BusinessFramework.Client.Contracts.Services.Dialogs", "IMessageBoxService", "messageBoxService", false);

        /// <summary>
        /// exportContext is read for its WinClient inputs converter as the base constructor is
        /// called, so it must not be null.
        /// </summary>
        public WinClientServiceWorkActionExportContext(IExportContext exportContext)
            : base(exportContext, WinClientNameHandler.Instance, exportContext.WinClientInputsConverter)
        { }

        public override UsedService GetReportViewerService()
        {
            return ReportManagementService;
        }

        public override UsedService GetRunServerActionService()
        {
            return RunServerActionService;
        }

        public override UsedService GetMessageBoxService()
        {
            return MessageBoxService;
        }

        public override string GetCustomClientServiceNamespace()
        {
            // This is the same string as the server namespace below; the {0} is a format slot, not
            // a literal namespace segment.
            return "{0}.Client.Services.Contracts.ActionServices";
        }

        public override string GetCustomServerServiceNamespace()
        {
            return "{0}.Client.Services.Contracts.ActionServices";
        }

        public override CustomActionExport<CustomClientAction> CreateCustomClientActionExport(CustomClientAction data, string name, UsedService customService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
        {
            return new CustomClientActionExport(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks);
        }

        public override CustomActionExport<CustomServerAction> CreacteCustomServerActionExport(IActionOwner owner, CustomServerAction data, string name, UsedService customService, UsedService runServerActionService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
        {
            // Unlike in the Web Angular context, both the server export and the report export here
            // receive the run-server-action descriptor alongside the message box descriptor.
            return new CustomServerActionExport(data, name, customService, runServerActionService, messageBoxService, customActionName, inputs, dependsOnBlocks);
        }

        public override CustomActionExport<ReportAction> CreacteReportActionExport(ReportAction data, string name, UsedService customService, UsedService runServerActionService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
        {
            return new ReportActionExport(data, name, customService, runServerActionService, messageBoxService, customActionName, inputs, dependsOnBlocks);
        }

        public override UsedService GetCommonWizardService()
        {
            return EntityManagementService;
        }

        public override UsedService GetDomainManagementService()
        {
            return EntityManagementService;
        }

        protected override UsedService CreateActionWizardService(IWizard wizard)
        {
            // The wizard argument plays no part here: every action wizard resolves to the same
            // shared entity management descriptor, unlike the per-wizard descriptor built in the
            // Web Angular context.
            return EntityManagementService;
        }
    }
}
