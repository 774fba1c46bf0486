using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Settings;

/// <summary>
/// Scoped per session; AccessLevels decides which writes and which other users' settings are
/// reachable.
/// </summary>
[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface ISessionSettingsService
{
    /// <summary>
    /// Параметры доступа
    /// </summary>
    SessionSettingsAccessLevels AccessLevels { get; }

    /// <summary>
    /// Текущие настройки пользователя
    /// </summary>
    ISessionSettingsProvider Current { get; }

    /// <summary>
    /// Доступ к любым настройкам пользователя 
    /// </summary>
    ISessionSettingsProvider GetSettingsProvider(int? userId);

    /// <summary>
    /// Сбросить пользователькие настройки
    /// </summary>
    void Reset(int? userId);

    /// <summary>
    /// Сбросить все настройки
    /// </summary>
    void Reset();

    /// <summary>
    /// Сохранить пользователькие настройки
    /// </summary>
    void Save(int? userId);

    /// <summary>
    /// Сохранить все настройки
    /// </summary>
    void Save();
}
