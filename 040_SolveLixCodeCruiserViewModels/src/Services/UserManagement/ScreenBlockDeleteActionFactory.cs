/*
 * Builds the toolbar delete action for a block region and links its input to the region's field
 * named by the descriptor's From.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

internal sealed class ScreenBlockDeleteActionFactory : ScreenBlockActionFactory
{
    public ScreenBlockDeleteActionFactory(IScreenBlockActionDescriptor descriptor) : base(descriptor)
    {
    }

    public override IActionItem Create(BlockRegion blockRegion, Func<string, IEntity?> entityProvider, Func<string, Wizard?> wizardProvider)
    {
        // SingleOrDefault also throws if more than one field has that name; a field that is
        // missing raises the exception below.
        var field = blockRegion.ScreenBlock.DataSource.Fields.SingleOrDefault(f => f.Name == _descriptor.From);
        if (field is null)
        {
            throw new Exception("The '" + _descriptor.From + "' field of the '" + blockRegion.Name + "' block region was not found");
        }
        var result = new DeleteEntityAction()
        {
            DisplayName = "Delete",
            Entity = entityProvider.Invoke(_descriptor.DataSource),
            Name = "Delete1",
            Position = ActionPosition.Toolbar
        };
        // Only the input whose member name equals From gets linked to this field; every other
        // input is reset.
        UpdateInputs(result, blockRegion, field);
        return result;
    }
}
