/*
 * Tree item that wraps an IDataSource model, also implements ISystem, and enumerates the entity
 * field view models it provides.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels
{
    public interface IDataSourceViewModel : ITreeItemViewModel, ISystem
    {
        IDataSource Model { get; }

        IEnumerable<IEntityFieldViewModel> GetFields();
    }
}
