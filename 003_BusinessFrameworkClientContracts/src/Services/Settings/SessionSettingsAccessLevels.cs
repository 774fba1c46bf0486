using System;

namespace BusinessFramework.Client.Contracts.Services.Settings;

/// <summary>
/// Режимы доступа к сервису настроек.
/// </summary>
[Flags]
public enum SessionSettingsAccessLevels
{

    /// <summary>
    /// Flags enum: Base is 0, read-only access; combine bits, e.g. WriteValue | AllUsersAccess = 5.
    /// </summary>
    Base = 0,

    /// <summary>
    /// Доступ на запись значений настроек
    /// </summary>
    WriteValue = 1,

    /// <summary>
    /// Доступ на запись начальных значений настроек
    /// </summary>
    WriteDefaultValue = 2,

    /// <summary>
    /// Доступ к настройкам любого пользователя
    /// </summary>
    AllUsersAccess = 4
}
