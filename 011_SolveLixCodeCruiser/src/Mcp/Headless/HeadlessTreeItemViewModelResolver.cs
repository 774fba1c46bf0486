using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Maintaince;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.Mcp.Headless;

/// <summary>
/// No-op <see cref="ITreeItemViewModelResolver"/> + <see cref="ITreeItemModelHolder"/>
/// for CC-V2-022. The headless baseline never has tree items materialised:
/// <see cref="Exists"/>, <see cref="Resolve(string)"/>,
/// <see cref="Resolve(TreeItemKey)"/> and <see cref="ResolveDependencies"/>
/// return <c>false</c>/<c>null</c>; <see cref="GotoCommand"/> is a shared
/// <see cref="HeadlessDialogCommand"/> named <c>Goto</c>.
/// </summary>
internal sealed class HeadlessTreeItemViewModelResolver : ITreeItemViewModelResolver, ITreeItemModelHolder
{
    /// <summary>
    /// Static, so every resolver instance hands out the same Goto command object.
    /// </summary>
    private static readonly HeadlessDialogCommand Goto = new HeadlessDialogCommand("Goto", DialogResult.OK);

    public ICustomCommand GotoCommand
    {
        get { return Goto; }
    }

    /// <summary>
    /// Always false, because no tree items are ever created here.
    /// </summary>
    public bool Exists(ITreeItemModel model)
    {
        return false;
    }

    /// <summary>
    /// Both Resolve overloads return null, so callers must handle a missing view model for any path
    /// or key.
    /// </summary>
    public ITreeItemViewModel Resolve(string path)
    {
        return null;
    }

    public ITreeItemViewModel Resolve(TreeItemKey key)
    {
        return null;
    }

    /// <summary>
    /// Null for every key; there are no dependencies to report.
    /// </summary>
    public SolveLix.ViewModels.TreeView.ViewModelManager.IDependenciesItem ResolveDependencies(TreeItemKey key)
    {
        return null;
    }
}
