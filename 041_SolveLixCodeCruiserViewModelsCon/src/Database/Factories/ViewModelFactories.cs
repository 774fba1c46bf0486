/*
 * Declares one creation contract for each kind of database editor: connection, platform, data
 * object, index, relation and field. Each takes the settings model to wrap, and only the
 * connection factory also receives the platform manager. Because T is covariant, a factory of a
 * derived editor type can stand where one of its base type is expected.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories
{
    /// <summary>
    /// Per-platform factories of the database editors; each platform registers one of each for its
    /// own view model types.
    /// </summary>
    public interface IConnectionSettingsViewModelFactory<out T>
    {
        T Create(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager);
    }

    public interface IDatabasePlatformSettingsViewModelFactory<out T>
    {
        T Create(IDatabaseConnectionSettings model);
    }

    public interface IDataObjectSettingsViewModelFactory<out T>
    {
        T Create(IDatabaseDataObjectSettings model);
    }

    public interface IDataObjectIndexSettingsViewModelFactory<out T>
    {
        T Create(IDatabaseDataObjectIndexSettings model);
    }

    public interface IDataObjectRelationSettingsViewModelFactory<out T>
    {
        T Create(IDatabaseDataObjectRelationSettings model);
    }

    public interface IFieldViewModelFactory<out T>
    {
        T Create(IDatabaseFieldSettings model);
    }
}
