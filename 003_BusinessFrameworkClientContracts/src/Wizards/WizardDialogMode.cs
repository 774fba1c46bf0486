namespace BusinessFramework.Client.Contracts.Wizards;

/// <summary>
/// Режим открытия визарда.
/// </summary>
public enum WizardDialogMode
{
    /// <summary>
    /// Просмотр
    /// </summary>
    View,

    /// <summary>
    /// Редактирование
    /// </summary>
    Edit,

    /// <summary>
    /// Создание
    /// </summary>
    New
}
