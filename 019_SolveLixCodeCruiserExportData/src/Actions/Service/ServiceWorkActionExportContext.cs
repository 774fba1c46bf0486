/*
 * Extends the work-action context with abstract lookups for the services that service-based export
 * needs and abstract factories that build custom client, server and report action exports. A name
 * handler and an input converter are injected at construction. GetWizardService runs the base
 * GetWizard check first and asks the subclass to build a wizard service only when that check finds
 * the action's wizard among the exported wizards. Otherwise it returns null.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service
{
    public abstract class ServiceWorkActionExportContext : WorkActionExportContext, IServiceWorkActionExportContext
    {
        public abstract UsedService GetReportViewerService();

        public abstract UsedService GetRunServerActionService();

        public abstract UsedService GetMessageBoxService();

        public abstract string GetCustomClientServiceNamespace();

        public abstract string GetCustomServerServiceNamespace();

        public abstract CustomActionExport<CustomClientAction> CreateCustomClientActionExport(
                            CustomClientAction data,
                            string            name,
                            UsedService       customService,
                            UsedService       messageBoxService,
                            string            customActionName,
                            InputDeclarations inputs,
                            List<string>      dependsOnBlocks);

        /// <summary>
        /// Unlike the client variant, this factory also receives the action owner and a service for
        /// running server actions. Both the server and report factories take
        /// runServerActionService, which the client factory does not.
        /// </summary>
        public abstract CustomActionExport<CustomServerAction> CreacteCustomServerActionExport(
                            IActionOwner      owner,
                            CustomServerAction data,
                            string            name,
                            UsedService       customService,
                            UsedService       runServerActionService,
                            UsedService       messageBoxService,
                            string            customActionName,
                            InputDeclarations inputs,
                            List<string>      dependsOnBlocks);

        public abstract CustomActionExport<ReportAction> CreacteReportActionExport(
                            ReportAction      data,
                            string            name,
                            UsedService       customService,
                            UsedService       runServerActionService,
                            UsedService       messageBoxService,
                            string            customActionName,
                            InputDeclarations inputs,
                            List<string>      dependsOnBlocks);

        public abstract UsedService GetCommonWizardService();

        public abstract UsedService GetDomainManagementService();
        
        /// <summary>
        /// GetWizardService calls this only after GetWizard has returned a non-null wizard.
        /// </summary>
        protected abstract UsedService CreateActionWizardService(IWizard wizard);

        /// <summary>
        /// Neither collaborator is checked for null. HandleName throws a NullReferenceException if
        /// nameHandler was null.
        /// </summary>
        protected ServiceWorkActionExportContext(IExportContext exportContext, INameHandler nameHandler, IInputConverter inputsConverter) : base(exportContext)
        {
            NameHandler    = nameHandler;
            InputsConverter = inputsConverter;
        }
        
        public IInputConverter InputsConverter { get; private set; }
        
        public INameHandler NameHandler { get; private set; }

        public string HandleName(string name)
        {
            return NameHandler.HandleName(name);
        }

        public UsedService GetWizardService(IWizardAction action)
        {
            // GetWizard yields null when the action's wizard is not in
            // ExportContext.ExportWizards, so a null result here means no wizard service is
            // created for the action.
            var wizard = GetWizard(action);

            if (wizard != null)
            {
                return CreateActionWizardService(wizard);
            }

            return null;
        }
    }
}
