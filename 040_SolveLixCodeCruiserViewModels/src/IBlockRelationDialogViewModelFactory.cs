/*
 * Builds the block relation dialog for a screen, handing it the ScreenViewModel and the observable
 * collection of block relation view models it edits.
 */
using System.Collections.ObjectModel;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IBlockRelationDialogViewModelFactory
    {
        BlockRelationDialogViewModel Create(ScreenViewModel screen, ObservableCollection<ScreenBlockRelationViewModel> relations);
    }
}
