using System;
using System.Collections.Generic;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.ViewModelManager;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// One shared instance for the application. Creation methods take a BaseTreeViewModel parent
    /// rather than the interface, and their comments allow a null parent for a root. The
    /// model-based CreateViewModel picks the registration whose model type matches best, walking
    /// base types and interfaces. Its comment allows null for unregistered models, so check the
    /// result.
    /// </summary>
    [VelveLia.Extensions.DependencyInjection.ResolveDependency(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ITreeViewModelFactory
    {
        /// <summary>
        /// Gets the collection of the supported models.
        /// </summary>
        IEnumerable<Type> SupportedViewModels { get; }

        /// <summary>
        /// Creates <see cref="ITreeItemModel"/> instance of the type specified in the <see param="viewModelType"/> parameter.
        /// </summary>
        /// <param name="viewModelType">The <see cref="Type"/> of the view model that corresponds with the new model. The method finds...
        /// ...a <see cref="BaseTreeViewModel{TModel}"/> inherited class and gets a type of &lt;TModel&gt;</param>
        /// <returns>Returns new instance of the <see cref="ITreeItemModel"/>.</returns>
        ITreeItemModel CreateModel(Type viewModelType);

        /// <summary>
        /// Creates new <see cref="ITreeItemViewModel"/> or an inheritor based on the type of <see cref="model"/> parameter.
        /// Factory looks for <see cref="ITreeViewModelFactoryRegistraction"/> registered view model, which type of...
        /// ...model matches the type of the <see cref="model"/> parameter, or the next most close match in the...
        /// ...base type / interfaces hierarchy.
        /// </summary>
        /// <param name="model">The model for the new <see cref="ITreeItemViewModel"/> instance.</param>
        /// <param name="parent">Parent item of the parameter.</param>
        /// <returns>Returns new instance of <see cref="ITreeItemViewModel"/> or an inheritor associated with the...
        /// ...model <see cref="model"/>. (Inheritors look up for the more specific model and Level 0 model can be replaced by the...
        /// ...current model.). null if the <see cref="model"/> is not registered or does not support children.</returns>
        ITreeItemViewModel CreateViewModel(ITreeItemModel model, BaseTreeViewModel parent);

        /// <summary>
        /// Creates new <see cref="ITreeItemViewModel"/> instance of the type specified in the <see param="viewModelType"/> parameter.
        /// </summary>
        /// <param name="viewModelType">Type of the <see cref="ITreeItemViewModel"/> to be created.</param>
        /// <param name="parent">Parent view model for the new child creation. Can be null, if a new view model is...
        /// ...going to be a root instance.</param>
        /// <returns>Returns new instance of <see cref="ITreeItemViewModel"/> or an inheritor by the description...
        /// ...specified in the current factory state.</returns>
        ITreeItemViewModel CreateViewModel(Type viewModelType, BaseTreeViewModel parent);

        /// <summary>
        /// Creates new <see cref="ITreeItemViewModel"/> instance of the type specified in <see cref="T"/>.
        /// </summary>
        /// <typeparam name="T">Type of the <see cref="ITreeItemViewModel"/> to be created.</typeparam>
        /// <param name="parent">Parent view model for the new child creation. Can be null, if a new view model is...
        /// ...going to be a root instance.</param>
        /// <returns>Returns new instance of <see cref="ITreeItemViewModel"/> or an inheritor by the description...
        /// ...specified in the current factory state.</returns>
        T CreateViewModel<T>(BaseTreeViewModel parent) where T : ITreeItemViewModel;
    }
}
