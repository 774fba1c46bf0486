using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Resources;

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Actions.Service.Concrete
{
    /// <summary>
    /// Browser screen action that runs a custom client action.
    /// </summary>
    public sealed class CustomClientActionExport : CustomActionExport<CustomClientAction>
    {
        public CustomClientActionExport(CustomClientAction data, string name, UsedService customService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
            : base(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks)
        {
        }

        public override ActionType ActionType => ActionType.CustomClient;

        /// <summary>
        /// The translation key of the action's confirmation message.
        /// </summary>
        public string GetConfirmationMessageFormat(ITransformationContext context)
            => context.Resources.GetResourceName(Implementation, ResourcesPostfixes.CustomAction.ConfirmationMessage);
    }

    /// <summary>
    /// Browser screen action that runs a custom server action for its owner.
    /// </summary>
    public sealed class CustomServerActionExport : CustomActionExport<CustomServerAction>
    {
        public CustomServerActionExport(IActionOwner owner, CustomServerAction data, string name, UsedService customService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
            : base(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks)
        {
            Owner = owner;
        }

        public IActionOwner Owner { get; }

        public override ActionType ActionType => ActionType.CustomServer;

        /// <summary>
        /// The translation key of the action's confirmation message.
        /// </summary>
        public string GetConfirmationMessageFormat(ITransformationContext context)
            => context.Resources.GetResourceName(Implementation, ResourcesPostfixes.CustomAction.ConfirmationMessage);
    }

    /// <summary>
    /// Browser screen action that runs a report.
    /// </summary>
    public sealed class ReportActionExport : CustomActionExport<ReportAction>
    {
        public ReportActionExport(ReportAction data, string name, UsedService customService, UsedService messageBoxService, string customActionName, InputDeclarations inputs, List<string> dependsOnBlocks)
            : base(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks)
        {
        }

        public override ActionType ActionType => ActionType.Report;

        /// <summary>
        /// The translation key of the action's confirmation message.
        /// </summary>
        public string GetConfirmationMessageFormat(ITransformationContext context)
            => context.Resources.GetResourceName(Implementation, ResourcesPostfixes.CustomAction.ConfirmationMessage);
    }
}
