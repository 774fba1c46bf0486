using System.Collections.ObjectModel;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Dialogs
{
    /// <summary>
    /// IBlockRelationDialogViewModelFactory
    /// </summary>
    public interface IBlockRelationDialogViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="screen"></param>
        /// <param name="relations"></param>
        /// <returns></returns>
        BlockRelationDialogViewModel Create(ScreenViewModel screen, ObservableCollection<ScreenBlockRelationViewModel> relations);
    }
}
