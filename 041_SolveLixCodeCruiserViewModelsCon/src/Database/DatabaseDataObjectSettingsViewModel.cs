using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;


using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database
{
    /// <summary>
    /// Holds the database setting viewmodel, that allow notification, string representation and validation.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(IDataObjectSettingsViewModelFactory<>))]
    public abstract class DatabaseDataObjectSettingsViewModel<T> : DatabaseItemViewModel<IDatabaseDataObjectSettings, T>, IDatabaseDataObjectSettingsViewModel
        where T : IDatabaseDataObjectSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseDataObjectSettingsViewModel{T}"/> class.
        /// </summary>
        protected DatabaseDataObjectSettingsViewModel(IDatabaseDataObjectSettings model) : base(model)
        {
        }
    }
}
