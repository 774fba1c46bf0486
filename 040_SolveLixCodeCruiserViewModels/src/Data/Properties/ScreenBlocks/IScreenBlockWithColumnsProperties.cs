/*
 * Extends screen block properties with an observable list of entity field view models and a method
 * that refreshes the Fields property.
 */
using System.Collections.ObjectModel;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    public interface IScreenBlockWithColumnsProperties : IScreenBlockProperties
    {
        ObservableCollection<IEntityFieldViewModel> Fields { get; }

        void RefreshFieldsProperty();
    }
}
