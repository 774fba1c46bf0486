/*
 * Screen block that holds entity fields. Callers add, remove, clear or refresh those fields, and
 * read the data source fields offered for binding.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks
{
    public interface IScreenBlockWithFieldsViewModel : IScreenBlockViewModel
    {
        IScreenBlockWithFields Model { get; }

        /// <summary>
        /// This has the same name as the base Properties. Through this interface callers get the
        /// columns type, and through IScreenBlockViewModel they get IScreenBlockProperties.
        /// </summary>
        IScreenBlockWithColumnsProperties Properties { get; }

        void RefreshFields();

        void AddFields(params IEntityField[] properties);

        void RemoveFields(params IEntityField[] properties);

        void ClearFields(bool ignoreUnmapped);

        IEnumerable<IEntityFieldViewModel> GetDataSourceFields();

        void RaiseFieldsPositionChange();
    }
}
