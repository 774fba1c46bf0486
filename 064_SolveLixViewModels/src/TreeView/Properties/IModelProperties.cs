using System.ComponentModel;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.ViewModels.TreeView.Properties
{
    /// <summary>
    /// Property view contract for one tree item. Name editing is governed by three separate flags,
    /// IsNameReadOnly, CanEditName and IsSystem, and this contract derives none of them from
    /// another.
    /// </summary>
    public interface IModelProperties : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the value indicating that item name cannot be changed.
        /// </summary>
        bool IsNameReadOnly { get; }
        
        /// <summary>
        /// Gets the value indicating that item name can be changed only from a model.
        /// </summary>
        bool CanEditName { get; }
        
        /// <summary>
        /// Gets the value indicating that item is a system model and cannot be edited, renamed or removed. (ACTD and SstDescrLib services for example, and all inner elements).
        /// </summary>
        bool IsSystem { get; }

        /// <summary>
        /// Gets the <see cref="ITreeItemModel"/> instance for Edit Mode binding.
        /// </summary>
        ITreeItemModel Model { get; }

        /// <summary>
        /// Gets the view model data types manager.
        /// </summary>
        IDataTypeManager TypesManager { get; }

        /// <summary>
        /// Raises the <see cref="NameChanged"/> event if name changes. This...
        /// ...method ensures that the childer nodes will refresh the name as well, because the full name has a dependency on the parent.
        /// </summary>
        void RaiseNameChanged();
    }
}
