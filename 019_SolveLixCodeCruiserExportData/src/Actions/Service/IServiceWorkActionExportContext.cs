/*
 * Context for generating service-side action code. It supplies the input converter, normalises
 * names, hands out the UsedService descriptors that generated actions call into, and gives the
 * namespaces for custom client and server services. Its factory methods build custom action
 * exports for client, server and report actions. Each factory takes the action data, a name, the
 * custom service, the message-box service, the custom action name, the inputs and the list of
 * dependent blocks. The server and report factories also take the run-server-action service.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service;

public interface IServiceWorkActionExportContext: IWorkActionExportContext
{
    IInputConverter InputsConverter { get; }

    /// <summary>
    /// Turns a raw name into the form used in generated code.
    /// </summary>
    string HandleName(string name);

    UsedService GetDomainManagementService();

    UsedService GetCommonWizardService();

    /// <summary>
    /// The only service getter that takes an argument, so the service can vary per wizard action.
    /// </summary>
    UsedService GetWizardService(IWizardAction action);

    UsedService GetReportViewerService();

    UsedService GetRunServerActionService();

    UsedService GetMessageBoxService();

    string GetCustomClientServiceNamespace();

    string GetCustomServerServiceNamespace();


    /// <summary>
    /// The client factory gets no run-server-action service, unlike the server and report
    /// factories.
    /// </summary>
    CustomActionExport<CustomClientAction> CreateCustomClientActionExport(CustomClientAction data, string name, UsedService customService,
                                                                      UsedService messageBoxService, string customActionName, InputDeclarations inputs,
                                                                      List<string> dependsOnBlocks);


    /// <summary>
    /// Among the factories, only this server factory also receives the action owner.
    /// </summary>
    CustomActionExport<CustomServerAction> CreacteCustomServerActionExport(IActionOwner owner, CustomServerAction data, string name,
                                                                       UsedService customService, UsedService runServerActionService, UsedService messageBoxService,
                                                                       string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks);

    /// <summary>
    /// Report actions are built with the same service set as custom server actions, but without an
    /// owner.
    /// </summary>
    CustomActionExport<ReportAction> CreacteReportActionExport(ReportAction data, string name, UsedService customService, UsedService runServerActionService,
                                                           UsedService messageBoxService, string customActionName, InputDeclarations inputs,
                                                           List<string> dependsOnBlocks);
}
