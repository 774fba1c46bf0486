/*
 * Holds a folder's name for the property grid; since a folder has no model, the name lives here,
 * and a change to it is passed to the attached folder view model as a rename. Model and
 * TypesManager are always null.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.TreeView.Folders
{
    /// <summary>
    /// Properties of a folder: only its name, which the folder keeps itself.
    /// </summary>
    public sealed class FolderProperties : NotifyObject, IViewModelProperties
    {
        private string _name;
        private ITreeItemViewModel _viewModel;

        [Display(ResourceType = typeof(SolveLix.ViewModels.Properties.Resources), Name = "Name", GroupName = "Basic")]
        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                {
                    return;
                }

                var folder = _viewModel as FolderViewModel;
                // The old path is read before the name changes, since GetTreePath builds it from
                // this name; when the current name is empty there is no old path, so no stored
                // folder path is rewritten.
                var oldPath = string.IsNullOrEmpty(_name) ? null : folder?.GetTreePath(true);
                _name = value;
                folder?.OnRenamed(oldPath);
                RaiseNameChanged();
            }
        }

        [Browsable(false)]
        public bool IsNameReadOnly => !CanEditName;

        [Browsable(false)]
        public bool CanEditName => !IsSystem;

        /// <summary>
        /// Reads from the attached view model and is false until Init runs.
        /// </summary>
        [Browsable(false)]
        public bool IsSystem => _viewModel?.IsSystem ?? false;

        [Browsable(false)]
        public ITreeItemModel Model => null;

        [Browsable(false)]
        public IDataTypeManager TypesManager => null;

        [Browsable(false)]
        public ITreeItemViewModel ViewModel => _viewModel;

        /// <summary>
        /// Sets the name without treating it as a rename.
        /// </summary>
        public void InitName(string name)
        {
            // Unlike the Name setter, this skips OnRenamed, so folder paths kept in the real
            // parent's model stay as they are.
            _name = name;
            OnPropertyChanged(nameof(Name));
        }

        public void RaiseNameChanged()
        {
            OnPropertyChanged(nameof(Name));
        }

        void IViewModelProperties.Init(ITreeItemViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
