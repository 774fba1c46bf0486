/*
 * Maps model types and view model types to creator objects, so tree view models can be built from
 * an existing model or from a view model type. The constructor stores the service provider before
 * letting each module register its pairs, since registration builds creators with that provider.
 * Each registered creator resolves an ITreeViewModelFactory<TViewModel> from the provider to build
 * the view model. The factory then attaches the result to its parent through
 * BaseTreeViewModel.Handle. Folders have a built-in creator that is reachable only by view model
 * type, and the helper class registers pairs found by reflection in an assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.Exceptions;
using SolveLix.ViewModels.TreeView.Folders;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.ViewModels.TreeView
{
    internal sealed class TreeViewModelFactory : ITreeViewModelFactory, ITreeViewModelFactoryRegistraction
    {
        /// <summary>
        /// Register fills both maps; the folder creator is added only to this one, so a lookup by
        /// model type does not reach it.
        /// </summary>
        private readonly Dictionary<Type, IViewModelCreator> _creatorsByViewModel =
            new Dictionary<Type, IViewModelCreator>();
        private readonly Dictionary<Type, IViewModelCreator> _creatorsByModel =
            new Dictionary<Type, IViewModelCreator>();

        public TreeViewModelFactory(IServiceProvider scope, IEnumerable<ITreeViewModelFactoryModule> modules)
        {
            Scope = scope;
            _creatorsByViewModel.Add(typeof(FolderViewModel), new FolderViewModelCreator());

            // A null module list is treated as empty.
            if (modules == null)
                modules = Array.Empty<ITreeViewModelFactoryModule>();

            foreach (var module in modules)
                module.Register(this);
        }

        private IServiceProvider Scope { get; set; }

        public IEnumerable<Type> SupportedViewModels => _creatorsByViewModel.Keys;

        public ITreeItemModel CreateModel(Type viewModelType)
        {
            // Unregistered types throw. The folder creator returns null, and creators registered
            // without a model constructor throw NotSupportedException.
            if (!_creatorsByViewModel.TryGetValue(viewModelType, out var creator))
                throw new ViewModelMissedCreatorException(viewModelType);
            return creator.CreateModel();
        }

        public ITreeItemViewModel CreateViewModel(ITreeItemModel model, BaseTreeViewModel parent)
        {
            // The lookup uses the exact runtime type, so a model whose type derives from a
            // registered model type is not matched.
            var modelType = model.GetType();
            if (!_creatorsByModel.TryGetValue(modelType, out var creator))
                throw new ViewModelMissedCreatorException(modelType);
            var viewModel = creator.CreateViewModel(model);
            BaseTreeViewModel.Handle(model.RelativeTreePath, parent, viewModel);
            return viewModel;
        }

        public ITreeItemViewModel CreateViewModel(Type viewModelType, BaseTreeViewModel parent)
        {
            if (!_creatorsByViewModel.TryGetValue(viewModelType, out var creator))
                throw new ViewModelMissedCreatorException(viewModelType);
            // No model is passed. The default-constructor creator builds a fresh TModel, the other
            // variant throws, and the folder creator ignores the argument; Handle then gets a null
            // path.
            var viewModel = creator.CreateViewModel(null);
            BaseTreeViewModel.Handle(null, parent, viewModel);
            return viewModel;
        }

        public T CreateViewModel<T>(BaseTreeViewModel parent) where T : ITreeItemViewModel =>
            (T) CreateViewModel(typeof(T), parent);

        void ITreeViewModelFactoryRegistraction.Register<TModel, TViewModel>()
        {
            var modelType = typeof(TModel);
            var viewModelType = typeof(TViewModel);

            Register(modelType, viewModelType);
        }

        public void Register(Type modelType, Type viewModelType, bool modelHasDefaultConstructor = true)
        {
            // Registering the same view model type twice throws the factory's own exception. A
            // repeated model type instead fails in Dictionary.Add on _creatorsByModel, before the
            // view model entry is written.
            if (_creatorsByViewModel.ContainsKey(viewModelType))
                throw new ViewModelFactoryAlreadyRegisteredTypeException(viewModelType);

            // GetConstructors lists public instance constructors, so both zero and several
            // constructors throw here.
            if (viewModelType.GetConstructors().Length != 1)
                throw new ApplicationException($"Type {viewModelType} has more than one constructor");
            
            
            // ViewModelCreator carries a new() constraint on TModel, so MakeGenericType throws
            // ArgumentException if the flag is true but the model has no public parameterless
            // constructor.
            var creatorType = modelHasDefaultConstructor
                ? typeof(ViewModelCreator<,>)
                : typeof(ViewModelCreatorWithoutModelConstructor<,>);

            // Scope is passed as the only constructor argument of the creator.
            var creator = (IViewModelCreator) Activator.CreateInstance(
                    creatorType.MakeGenericType(modelType, viewModelType),
                Scope);
            _creatorsByModel.Add(modelType, creator);
            _creatorsByViewModel.Add(viewModelType, creator);
        }

        private sealed class ViewModelCreator<TModel, TViewModel> : IViewModelCreator
            where TModel : ITreeItemModel, new()
            where TViewModel : BaseTreeViewModel
        {
            private readonly IServiceProvider _serviceProvider;

            public ViewModelCreator(IServiceProvider serviceProvider)
            {
                _serviceProvider = serviceProvider;
            }

            public ITreeItemModel CreateModel()
            {
                return new TModel();
            }

            public BaseTreeViewModel CreateViewModel(ITreeItemModel model)
            {
                if (model == null)
                    model = CreateModel();
                return _serviceProvider.GetRequiredService<ITreeViewModelFactory<TViewModel>>()
                    .Create(model);
            }
        }

        /// <summary>
        /// Because CreateModel throws, a null model fails here, so these view models can only be
        /// built from an existing model.
        /// </summary>
        private sealed class ViewModelCreatorWithoutModelConstructor<TModel, TViewModel> : IViewModelCreator
            where TModel : ITreeItemModel
            where TViewModel : BaseTreeViewModel
        {
            private readonly IServiceProvider _serviceProvider;

            public ViewModelCreatorWithoutModelConstructor(IServiceProvider serviceProvider)
            {
                _serviceProvider = serviceProvider;
            }

            public ITreeItemModel CreateModel()
            {
                throw new NotSupportedException("Not supported model creation by default constructor");
            }

            public BaseTreeViewModel CreateViewModel(ITreeItemModel model)
            {
                if (model == null)
                    model = CreateModel();
                return _serviceProvider.GetRequiredService<ITreeViewModelFactory<TViewModel>>()
                    .Create(model);
            }
        }

        internal interface IViewModelCreator
        {
            ITreeItemModel CreateModel();
            BaseTreeViewModel CreateViewModel(ITreeItemModel model);
        }

        private class FolderViewModelCreator : IViewModelCreator
        {
            public ITreeItemModel CreateModel()
            {
                return null;
            }

            public BaseTreeViewModel CreateViewModel(ITreeItemModel model)
            {
                // The model argument is ignored; each call builds a new FolderViewModel with the
                // same arguments.
                return new FolderViewModel(null, null, true);
            }
        }
    }

    public static class TreeViewModelFactoryHelper
    {
        /// <summary>
        /// Example: with class X : Y and Y : BaseTreeViewModel&lt;M&gt;, X's base Y is not generic,
        /// so the walk moves to Y's base, matches BaseTreeViewModel&lt;M&gt;, and registers (M, X).
        /// Abstract types are skipped.
        /// </summary>
        public static void Register(Assembly assembly, ITreeViewModelFactoryRegistraction factory)
        {
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsAbstract) continue;
                if (!typeof(BaseTreeViewModel).IsAssignableFrom(type)) continue;
                
                var inherit = type.BaseType;
                while (inherit != null && 
                       (!inherit.IsGenericType 
                        || inherit.GetGenericTypeDefinition() != typeof(BaseTreeViewModel<>)))
                    inherit = inherit.BaseType;
                
                // Types that derive from BaseTreeViewModel but not through BaseTreeViewModel<> are
                // skipped.
                if (inherit == null) continue;
                var modelType = inherit.GetGenericArguments()[0];
                // GetConstructor with no parameter types finds a public parameterless instance
                // constructor; without one, the creator that cannot build models is chosen.
                if (modelType.GetConstructor(Array.Empty<Type>()) == null)
                    factory.Register(modelType, type, false);
                else
                    factory.Register(modelType, type);
            }
        }
    }
}
