/*
 * Builds an edit wizard action for a block region. It finds the data-source field named by the
 * descriptor's From value and creates a WizardEdit action in the context position, with the wizard
 * fetched by the descriptor's Wizard name. The base class then fills the action's inputs from that
 * field.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockEditActionFactory : ScreenBlockActionFactory
    {
        public ScreenBlockEditActionFactory(IScreenBlockActionDescriptor descriptor)
            : base(descriptor)
        {
        }

        public override IActionItem Create(BlockRegion blockRegion, Func<string, SolveLix.CodeCruiser.Data.Contracts.Common.IEntity> entityProvider, Func<string, SolveLix.CodeCruiser.Data.Wizards.Wizard> wizardProvider)
        {
            // SingleOrDefault also throws if more than one field carries the name, so the From
            // field name must be unique in the block's data source.
            var field = blockRegion.ScreenBlock.DataSource.Fields
                .SingleOrDefault(f => f.Name == _descriptor.From);

            if (field == null)
            {
                throw new Exception(string.Format("The '{0}' field of the '{1}' block region was not found",
                    _descriptor.From, blockRegion.Name));
            }

            // Name is the fixed "Edit1" for every action this factory builds.
            var action = new WizardAction(SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType.WizardEdit)
            {
                DisplayName = "Edit",
                Name = "Edit1",
                Position = ActionPosition.Context,
                Wizard = wizardProvider(_descriptor.Wizard)
            };

            UpdateInputs(action, blockRegion, field);

            return action;
        }
    }
}
