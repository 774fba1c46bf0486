/*
 * A tree item link that also carries the property the reference runs through, and shows that
 * property's localized name; the name is rebuilt on every read.
 */
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.ViewModelManager;

namespace SolveLix.CodeCruiser.ViewModels.Common;

public sealed class ReferenceLinkViewModel : TreeItemLinkViewModel
{
    public ReferenceLinkViewModel(IPropertyDefinitionPath property, ITreeItemViewModel model, ICustomCommand goToCommand) : base(model, goToCommand)
    {
        Property = property;
    }

    public string PropertyName => Property.GetLocalized();
    public IPropertyDefinitionPath Property { get; private set; }
}
