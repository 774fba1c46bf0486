/*
 * Property-grid model for the refresh action, adding no settings to the base action properties.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    using SolveLix.CodeCruiser.Data.Actions;
    using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
    using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;

    public sealed class RefreshActionProperties : ActionBaseProperties<RefreshAction, RefreshActionViewModel>
    {
    }
}
