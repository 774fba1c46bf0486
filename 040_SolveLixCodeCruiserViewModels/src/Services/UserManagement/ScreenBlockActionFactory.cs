using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

internal abstract class ScreenBlockActionFactory : IScreenBlockActionFactory
{
    protected readonly IScreenBlockActionDescriptor _descriptor;

    protected ScreenBlockActionFactory(IScreenBlockActionDescriptor descriptor)
    {
        _descriptor = descriptor;
    }

    /// <summary>
    /// Builds the action that a screen block region exposes.
    /// </summary>
    public abstract IActionItem Create(BlockRegion blockRegion, Func<string, IEntity?> entityProvider, Func<string, Wizard?> wizardProvider);

    /// <summary>
    /// The default gives no wizard defaults; both outputs are null.
    /// </summary>
    public virtual void CreateWizardDefaults(BlockRegion dataBlockRegion, BlockRegion detailsBlockRegion,
        Func<string, IEntityField?> dataEntityFieldProvider, Func<string, IEntityField?> detailsEntityFieldProvider,
        out IInputMember? member, out IInputValue? value)
    {
        member = default;
        value = default;
    }

    /// <summary>
    /// For actions with no linked input: every input is cleared.
    /// </summary>
    protected void UpdateInputs(ActionBase action)
    {
        UpdateInputs(action, null, null);
    }

    /// <summary>
    /// Inputs are refreshed first so the loop sees the action's current input set. Only the input
    /// named by the descriptor's From gets linked to the region field; all others are reset.
    /// Without a region no input is linked, so every input is reset.
    /// </summary>
    protected void UpdateInputs(ActionBase action, BlockRegion? blockRegion, IEntityField? from)
    {
        action.RefreshInputs(trace: null);
        foreach (var input in action.Inputs)
        {
            if (blockRegion is not null && input.Member.Name == _descriptor.From)
            {
                // The field is needed only if some input matches From, so a missing field fails
                // late, inside the loop.
                if (from is null) throw new ArgumentNullException(nameof(from));
                input.Value = new RegionLinkInputValue(blockRegion, from);
            }
            else
            {
                input.Value = default;
            }
        }
    }
}
