namespace SolveLix.CodeCruiser.ViewModels.Common;

/// <summary>
/// Content view model of a dialog that edits a list.
/// </summary>
public interface IListDialogViewModel
{
}
