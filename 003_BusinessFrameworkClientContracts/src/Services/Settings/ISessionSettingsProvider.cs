using BusinessFramework.Client.Contracts.DataObjects;

namespace BusinessFramework.Client.Contracts.Services.Settings;

public interface ISessionSettingsProvider
{
    /// <summary>
    /// Культура представления
    /// </summary>
    string Culture { get; set; }

    /// <summary>
    /// Стиль элементов управления
    /// </summary>
    string ApplicationStyle { get; set; }

    /// <summary>
    /// Текущее значение настройки
    /// </summary>
    T GetValue<T>(string settingName);

    /// <summary>
    /// Non-generic form for callers that know the type only at run time.
    /// </summary>
    object GetValue(System.Type type, string settingName);

    /// <summary>
    /// Установка текцщего значения настройки
    /// </summary>
    bool SetValue<T>(string settingName, T value);

    /// <summary>
    /// Начальное значение настройки
    /// </summary>
    T GetDefaultValue<T>(string settingName);

    /// <summary>
    /// Writing defaults requires WriteDefaultValue access; the bool reports whether the value was
    /// stored.
    /// </summary>
    bool SetDefaultValue<T>(string settingName, T value);

    /// <summary>
    /// Инициализация новой настройки
    /// </summary>
    void CreateNewSettingEntry(ISysSetting obj);

    /// <summary>
    /// Был ли изменен хотя бы один параметр
    /// </summary>
    bool IsChanged { get; }
}
