/*
 * Non-generic manager contract that creates the same view models as the generic platform factory,
 * but typed by their interfaces. It also offers an import converter, a platform decorator and a
 * syntax highlighting string. Attributes mark it as a singleton for the dependency injection
 * library and as a factory parameter.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.Contracts.Objects;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    [AsResolveFactoryParameter]
    public interface IDatabaseViewModelManager : IDatabaseItem
    {
        IDatabaseDataObjectSettingsViewModel Create(IDatabaseDataObjectSettings model);
        IDatabaseConnectionSettingsViewModel Create(IDatabaseConnectionSettings model);
        /// <summary>
        /// Named apart because its argument type matches the connection Create overload.
        /// </summary>
        IDatabasePlatformSettingsViewModel CreateSpecific(IDatabaseConnectionSettings model);
        IDatabaseFieldViewModel Create(IDatabaseFieldSettings field);
        IImportPairViewModelConverter GetImportConverter();
        DatabasePlatformDecorator CreatePlatformDecorator();
        string SyntaxHighlighting { get; }
        IDatabaseDataObjectIndexSettingsViewModel Create(IDatabaseDataObjectIndexSettings model);
        IDatabaseDataObjectRelationSettingsViewModel Create(IDatabaseDataObjectRelationSettings model);
        SelectedObjectsOverviewViewModel CreateSelectedObjectsOverviewViewModel();
        SelectedRelationsOverviewViewModel CreateSelectedRelationsOverviewViewModel();
    }
}
