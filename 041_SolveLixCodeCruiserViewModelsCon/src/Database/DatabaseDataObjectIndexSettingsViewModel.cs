using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;


using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database
{
    /// <summary>
    /// Holds the database setting viewmodel, that allow notification, string representation and validation.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(IDataObjectIndexSettingsViewModelFactory<>))]
    public abstract class DatabaseDataObjectIndexSettingsViewModel<T> : DatabaseItemViewModel<IDatabaseDataObjectIndexSettings, T>, IDatabaseDataObjectIndexSettingsViewModel
        where T : IDatabaseDataObjectIndexSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseDataObjectIndexSettingsViewModel{T}"/> class.
        /// </summary>
        protected DatabaseDataObjectIndexSettingsViewModel(IDatabaseDataObjectIndexSettings model) : base(model)
        {
        }
    }
}
