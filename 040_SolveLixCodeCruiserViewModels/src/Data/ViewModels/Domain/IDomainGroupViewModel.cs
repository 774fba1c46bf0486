using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain
{
    /// <summary>
    /// Tree item of a domain entity or field group.
    /// </summary>
    public interface IDomainGroupViewModel : ITreeItemViewModel
    {
    }
}
