using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.ViewModels.TreeView.Properties
{
    /// <summary>
    /// Properties of one tree item model, shown in the property grid. The owning view model is
    /// attached when it gets its parent (see IViewModelProperties.Init).
    /// </summary>
    public abstract class ModelProperties<T> : NotifyObject, IViewModelProperties, IReplaceableModelProperties
        where T : class, ITreeItemModel
    {
        private T _model;
        private ITreeItemViewModel _viewModel;

        protected ModelProperties()
        {
        }

        protected ModelProperties(T model)
        {
            _model = model;
        }

        public static TProperties Create<TProperties>(T model) where TProperties : ModelProperties<T>, new()
        {
            return new TProperties { _model = model };
        }

        [Browsable(false)]
        public T Model => _model;

        ITreeItemModel IModelProperties.Model => _model;

        [Display(ResourceType = typeof(SolveLix.ViewModels.Properties.Resources), Name = "Name", GroupName = "Basic", Order = 0)]
        public virtual string Name
        {
            get => _model.Name;
            set
            {
                if (_model.Name == value)
                {
                    return;
                }

                _model.Name = value;
                RaiseNameChanged();
            }
        }

        [Browsable(false)]
        public virtual bool IsNameReadOnly => !CanEditName;

        [Browsable(false)]
        public virtual bool CanEditName => !IsSystem;

        [Browsable(false)]
        public virtual bool IsSystem => _model.IsSystem;

        [Browsable(false)]
        public virtual IDataTypeManager TypesManager => null;

        [Browsable(false)]
        public ITreeItemViewModel ViewModel => _viewModel;

        /// <summary>
        /// Raises the Name change here and on every child already built, whose full names depend
        /// on this name.
        /// </summary>
        public void RaiseNameChanged()
        {
            OnPropertyChanged(nameof(Name));
            if (_viewModel == null)
            {
                return;
            }

            foreach (var child in _viewModel.FindChildren<ITreeItemViewModel>(null, false, true))
            {
                child.Properties?.RaiseNameChanged();
            }
        }

        /// <summary>
        /// Runs once the owning view model is attached.
        /// </summary>
        protected virtual void AfterViewModelInitialization()
        {
        }

        void IViewModelProperties.Init(ITreeItemViewModel viewModel)
        {
            _viewModel = viewModel;
            AfterViewModelInitialization();
        }

        void IReplaceableModelProperties.ReplaceModel(ITreeItemModel model)
        {
            _model = (T)model;
            OnPropertyChanged(string.Empty);
        }
    }

    /// <summary>
    /// Model properties whose owning view model is typed.
    /// </summary>
    public abstract class ModelProperties<T, TViewModel> : ModelProperties<T>
        where T : class, ITreeItemModel
        where TViewModel : ITreeItemViewModel
    {
        [Browsable(false)]
        public new TViewModel ViewModel => (TViewModel)base.ViewModel;
    }

    /// <summary>
    /// Properties of an item without a model of its own, backed by the shared dummy model.
    /// </summary>
    public sealed class DummyProperties : ModelProperties<SolveLix.Data.DummyTreeItemModel>
    {
        public DummyProperties() : base(SolveLix.Data.DummyTreeItemModel.Instance)
        {
        }
    }
}
