/*
 * Builds the toolbar action that opens a wizard to create a new record. It can also supply a
 * default input that ties a details-side field to the data region, so the wizard starts linked to
 * the current record.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

internal sealed class ScreenBlockCreateActionFactory : ScreenBlockActionFactory
{
    public ScreenBlockCreateActionFactory(IScreenBlockActionDescriptor descriptor) : base(descriptor)
    {
    }

    /// <summary>
    /// The wizard is looked up by the descriptor's name. UpdateInputs is called without a region,
    /// so every input is reset and none is linked.
    /// </summary>
    public override IActionItem Create(BlockRegion blockRegion, Func<string, IEntity?> entityProvider, Func<string, Wizard?> wizardProvider)
    {
        var result = new WizardAction(ActionType.WizardCreateNew)
        {
            DisplayName = "Add new",
            Name = "CreateNew1",
            Position = ActionPosition.Toolbar,
            Wizard = wizardProvider.Invoke(_descriptor.Wizard)
        };
        UpdateInputs(result);
        return result;
    }

    /// <summary>
    /// Both outputs stay null when the descriptor has no From. Otherwise From is resolved through
    /// the details provider and To through the data provider, and either lookup failing throws.
    /// </summary>
    public override void CreateWizardDefaults(BlockRegion dataBlockRegion, BlockRegion detailsBlockRegion, Func<string, IEntityField?> dataEntityFieldProvider,
        Func<string, IEntityField?> detailsEntityFieldProvider, out IInputMember? member, out IInputValue? value)
    {
        member = default;
        value = default;
        if (_descriptor.From is null) { return; }

        var field = detailsEntityFieldProvider.Invoke(_descriptor.From);
        if (field is null)
        {
            throw new Exception("The '" + _descriptor.From + "' field of the '" + dataBlockRegion.Name + "' block region was not found");
        }
        // A path query property is unwrapped to its underlying data-object property, so the input
        // binds to the real field rather than to the query path.
        field = (field as PathDataQueryProperty)?.DataObjectProperty ?? field;

        var toMember = dataEntityFieldProvider.Invoke(_descriptor.To);
        if (toMember is null)
        {
            throw new Exception("The '" + _descriptor.To + "' field of the '" + detailsBlockRegion.Name + "' block region was not found");
        }
        toMember = (toMember as PathDataQueryProperty)?.DataObjectProperty ?? toMember;

        // The details-side field becomes the input member, and its value is a link to the To field
        // in the data region.
        member = new PropertyInputMember(field, LinkType.Field);
        value = new RegionLinkInputValue(dataBlockRegion, toMember);
    }
}
