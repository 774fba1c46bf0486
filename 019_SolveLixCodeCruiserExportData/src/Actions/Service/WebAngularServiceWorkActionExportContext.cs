/*
 * Supplies the Web Angular variant of the service-work action export context. It gives the base
 * class a web name handler and the Web Angular inputs converter, answers its lookups with fixed
 * service descriptors, and builds custom client, server and report action exports from the Web
 * Angular concrete types. The shared descriptors carry only a camel-case name, with both leading
 * values null, and both custom service namespace getters return null. Wizard services differ: the
 * common wizard service is shared, while each action wizard gets a fresh descriptor named from the
 * wizard.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using WebAngularConcrete = SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.Service.Concrete;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service
{
    public sealed class WebAngularServiceWorkActionExportContext : ServiceWorkActionExportContext
    {
        /// <summary>
        /// These are static and read-only, so every instance of this context returns the same
        /// descriptor objects; only the third argument is set, and the first two are null.
        /// </summary>
        private static readonly UsedService WizardService = new UsedService((string)null, null, "wizardManagementService", false);
        private static readonly UsedService DomainManagementService = new UsedService((string)null, null, "domainManagementService", false);
        private static readonly UsedService ReportManagementService = new UsedService((string)null, null, "reportManagementService", false);
        private static readonly UsedService RunServerActionService = new UsedService((string)null, null, "runServerActionService", false);
        private static readonly UsedService MessageBoxService = new UsedService((string)null, null, "messageBoxService", false);

        /// <summary>
        /// The base constructor receives the web name handler and the Web Angular converter read
        /// from the given export context, so exportContext must not be null.
        /// </summary>
        public WebAngularServiceWorkActionExportContext(IExportContext exportContext)
            : base(exportContext, WebClientNameHandler.Instance, exportContext.WebAngularClientInputsConverter)
        { }

        /// <summary>
        /// Appends a fixed suffix, so "Orders" becomes "OrdersService"; a null screen name yields
        /// just "Service", because string concatenation treats null as empty.
        /// </summary>
        public string CreateScreenServiceName(string screenName)
        {
            return screenName + "Service";
        }

        /// <summary>
        /// Server and client action service names pass through unchanged here.
        /// </summary>
        public string CreateServerActionServiceName(string serviceName)
        {
            return serviceName;
        }

        public string CreateClientActionServiceName(string serviceName)
        {
            return serviceName;
        }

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

        /// <summary>
        /// Returns null here, whereas the WinClient context supplies a format string.
        /// </summary>
        public override string GetCustomClientServiceNamespace()
        {
            return null;
        }

        public override string GetCustomServerServiceNamespace()
        {
            return null;
        }

        public override CustomActionExport<CustomClientAction> CreateCustomClientActionExport(CustomClientAction data, string name, UsedService customService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
        {
            return new WebAngularConcrete.CustomClientActionExport(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks);
        }

        public override CustomActionExport<CustomServerAction> CreacteCustomServerActionExport(IActionOwner owner, CustomServerAction data, string name, UsedService customService, UsedService runServerActionService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
        {
            return new WebAngularConcrete.CustomServerActionExport(owner, data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks);
        }

        public override CustomActionExport<ReportAction> CreacteReportActionExport(ReportAction data, string name, UsedService customService, UsedService runServerActionService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
        {
            return new WebAngularConcrete.ReportActionExport(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks);
        }

        public override UsedService GetCommonWizardService()
        {
            return WizardService;
        }

        public override UsedService GetDomainManagementService()
        {
            return DomainManagementService;
        }

        /// <summary>
        /// Each wizard gets its own service, named from the wizard's name as passed through
        /// HandleName, plus "Service".
        /// </summary>
        protected override UsedService CreateActionWizardService(IWizard wizard)
        {
            // A new descriptor is built on every call, so two calls for the same wizard give
            // separate objects with equal names; a HandleName result of "orderWizard" gives
            // "orderWizardService".
            return new UsedService((string)null, null, HandleName(wizard.Name) + "Service", false);
        }
    }
}
