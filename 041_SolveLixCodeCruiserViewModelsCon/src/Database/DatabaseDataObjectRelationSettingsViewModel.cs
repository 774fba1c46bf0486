using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts.Objects;


using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database
{
    /// <summary>
    /// Holds the database setting viewmodel, that allow notification, string representation and validation.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(IDataObjectRelationSettingsViewModelFactory<>))]
    public abstract class DatabaseDataObjectRelationSettingsViewModel<T> : DatabaseItemViewModel<IDatabaseDataObjectRelationSettings, T>, IDatabaseDataObjectRelationSettingsViewModel
        where T : IDatabaseDataObjectRelationSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseDataObjectRelationSettingsViewModel{T}"/> class.
        /// </summary>
        protected DatabaseDataObjectRelationSettingsViewModel(IDatabaseDataObjectRelationSettings model) : base(model)
        {
        }
    }
}
