/*
 * Contract for a tree node that stands for one data query property. It pairs the DataQueryProperty
 * model with its editable properties and adds a sorting check.
 */
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    public interface IDataQueryPropertyViewModel : ITypedMemberViewModel, ITreeItemViewModel, ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem, IOrderedSortingItem
    {
        DataQueryProperty Model { get; }

        IDataQueryPropertyProperties Properties { get; }

        /// <summary>
        /// Callers check this before they treat the node as an item to sort by.
        /// </summary>
        bool AllowSorting();
    }
}
